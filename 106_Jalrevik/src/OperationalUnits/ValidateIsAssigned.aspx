<%@ Page Language="C#" AutoEventWireup="true" Inherits="OperationalUnits_ValidateIsAssigned, Jalrevik.UsrManager.FrontEnd" %>
