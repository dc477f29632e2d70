<%@ Page Language="C#" AutoEventWireup="true" Inherits="OperationalUnits_OperationalUnit_AssignedOrgs_ValidateUsersAssigned, Jalrevik.UsrManager.FrontEnd" %>
