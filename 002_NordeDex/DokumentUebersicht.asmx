<%@ WebService Language="C#" Class="NordeDex.DokumentUebersicht" %>
