<%@ Application Inherits="Jalrevik.DG.MvcApplication" Language="C#" %>
