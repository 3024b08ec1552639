<%@ WebService Language="C#" Class="NordeDex.DokumentTickerAuswahl" %>
