<%@ Page Language="C#" AutoEventWireup="true" Inherits="EllaBex.UserADResponse" %>
