<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AssignedUos_ValidateOrgUoIsInDefaultProfile, Jalrevik.UsrManager.FrontEnd" %>
