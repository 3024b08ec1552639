<%@ WebService Language="C#" Class="NordeDex.AdressenUebersicht" %>
