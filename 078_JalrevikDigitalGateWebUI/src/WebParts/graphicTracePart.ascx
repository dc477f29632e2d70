<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.graphicTracePart, Jalrevik.DigitalGate.Web.UI" %>

