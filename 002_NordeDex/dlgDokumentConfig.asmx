<%@ WebService Language="C#" Class="NordeDex.dlgDokumentConfig" %>
