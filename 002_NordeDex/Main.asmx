<%@ WebService Language="C#" Class="NordeDex.Main" %>
