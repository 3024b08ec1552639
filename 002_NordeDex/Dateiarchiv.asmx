<%@ WebService Language="C#" Class="NordeDex.Dateiarchiv" %>
