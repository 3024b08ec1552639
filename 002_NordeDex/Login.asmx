<%@ WebService Language="C#" Class="NordeDex.Login" %>
