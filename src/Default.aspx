<%@ Page Title="Home" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="EllaBex.Default" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>EllaBex: truck traffic at car parks and warehouses</h2>
    <asp:Image ID="Image1" runat="server" AlternateText="" />
</asp:Content>
