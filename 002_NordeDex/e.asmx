<%@ WebService Language="C#" Class="NordeDex.e" %>
