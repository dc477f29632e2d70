<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_ProfOrgChartImage, Jalrevik.UsrManager.FrontEnd" %>
