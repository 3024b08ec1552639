<%@ WebService Language="C#" Class="NordeDex.AdressenKopf" %>
