<%@ WebService Language="C#" Class="NordeDex.Dokument" %>
