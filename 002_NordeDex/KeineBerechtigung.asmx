<%@ WebService Language="C#" Class="NordeDex.KeineBerechtigung" %>
