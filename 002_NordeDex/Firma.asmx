<%@ WebService Language="C#" Class="NordeDex.Firma" %>
