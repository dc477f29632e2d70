<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AssignedUos_ValidateUsersAssigned, Jalrevik.UsrManager.FrontEnd" %>
