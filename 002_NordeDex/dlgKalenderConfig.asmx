<%@ WebService Language="C#" Class="NordeDex.dlgKalenderConfig" %>
