<%@ Page Title="Sign in" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="EllaBex.AccountLogin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="ErrorLabel" runat="server" ForeColor="Red" Visible="false" Text="Sign-in through the directory service failed." />
    <asp:Login ID="Login1" runat="server" OnAuthenticate="Login1_Authenticate" OnLoggedIn="Login1_LoggedIn" OnLoggingIn="Login1_LoggingIn" />
</asp:Content>
