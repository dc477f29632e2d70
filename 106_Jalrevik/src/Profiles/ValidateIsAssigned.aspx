<%@ Page Language="C#" AutoEventWireup="true" Inherits="Profiles_ValidateIsAssigned, Jalrevik.UsrManager.FrontEnd" %>
