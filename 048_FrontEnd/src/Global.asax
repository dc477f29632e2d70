<%@ Application Inherits="JALREVIK.BPMSuite.Login.FrontEnd.Global" Language="C#" %>
