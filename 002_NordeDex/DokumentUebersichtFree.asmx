<%@ WebService Language="C#" Class="NordeDex.DokumentUebersichtFree" %>
