<%@ WebService Language="C#" Class="NordeDex.MainAuswertungen" %>
