<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.launchPart, Jalrevik.DigitalGate.Web.UI" %>

