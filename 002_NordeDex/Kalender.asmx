<%@ WebService Language="C#" Class="NordeDex.Kalender" %>
