<%@ WebService Language="C#" Class="NordeDex.dlgKalenderTermin" %>
