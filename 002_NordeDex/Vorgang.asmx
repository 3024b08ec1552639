<%@ WebService Language="C#" Class="NordeDex.Vorgang" %>
