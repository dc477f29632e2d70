<%@ Page Language="C#" AutoEventWireup="true" Inherits="OperationalUnits_OperationalUnit_UoAssignedUsers_ValidateIsAssignedToProfile, Jalrevik.UsrManager.FrontEnd" %>
