<%@ WebService Language="C#" Class="NordeDex.Config" %>
