<%@ WebService Language="C#" Class="NordeDex.dlgGestell" %>
