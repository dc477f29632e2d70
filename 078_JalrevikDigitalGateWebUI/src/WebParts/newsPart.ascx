<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.newsPart, Jalrevik.DigitalGate.Web.UI" %>

