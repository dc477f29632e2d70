<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.inboxFilterPart, Jalrevik.DigitalGate.Web.UI" %>

