<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalrevik.UsrManager.FrontEnd.Organizations_ValidateIsAssigned, Jalrevik.UsrManager.FrontEnd" %>
