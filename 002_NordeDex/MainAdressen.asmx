<%@ WebService Language="C#" Class="NordeDex.MainAdressen" %>
