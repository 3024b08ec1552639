<%@ WebService Language="C#" Class="NordeDex.Logout" %>
