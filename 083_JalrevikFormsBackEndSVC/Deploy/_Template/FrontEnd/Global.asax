<%@ Application Codebehind="Global.asax.cs" Inherits="[NAMESPACE].MvcApplication" Language="C#" %>
