<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalrevik.DigitalGate.Web.UI.WebParts.activityDocumentationPart, Jalrevik.DigitalGate.Web.UI" %>
<%@ Register TagPrefix="uc" TagName="actitivityProcessDescriptionPart" Src="~/WebParts/actitivityProcessDescriptionPart.ascx" %>
<uc:actitivityProcessDescriptionPart ID="ActitivityProcessDescriptionPart" runat="server" />
