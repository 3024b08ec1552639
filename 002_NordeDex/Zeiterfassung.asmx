<%@ WebService Language="C#" Class="NordeDex.Zeiterfassung" %>
