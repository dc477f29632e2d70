<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AssignedProfUsers_ValidateUserIsInDefaultProfile, Jalrevik.UsrManager.FrontEnd" %>
