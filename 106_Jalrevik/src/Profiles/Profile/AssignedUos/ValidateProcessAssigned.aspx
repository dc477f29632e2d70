<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AssignedUos_ValidateProcessAssigned, Jalrevik.UsrManager.FrontEnd" %>
