<%@ WebService Language="C#" Class="NordeDex.DateiarchivEinzeln" %>
