<%@ WebService Language="C#" Class="NordeDex.DokumentTicker" %>
