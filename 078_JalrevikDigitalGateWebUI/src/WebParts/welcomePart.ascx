<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.welcomePart, Jalrevik.DigitalGate.Web.UI" %>

