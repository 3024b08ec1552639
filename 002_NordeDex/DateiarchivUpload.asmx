<%@ WebService Language="C#" Class="NordeDex.DateiarchivUpload" %>
