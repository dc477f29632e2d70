<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_Profile_AssignedProfUsers_ValidateDataBaseIsCorrect, Jalrevik.UsrManager.FrontEnd" %>
