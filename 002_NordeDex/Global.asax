<%@ Application Language="C#" Inherits="NordeDex.Global" %>
