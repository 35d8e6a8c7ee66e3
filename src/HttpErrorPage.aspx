<%@ Page Title="Error" Language="C#" AutoEventWireup="true" Inherits="EllaBex.HttpErrorPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Error</title></head>
<body>
    <h2>Http Error Page</h2>
    <asp:Panel ID="InnerErrorPanel" runat="server" Visible="false">
        <p>Inner Error Message:<br /><asp:Label ID="innerMessage" runat="server" /></p>
        <pre><asp:Label ID="innerTrace" runat="server" /></pre>
    </asp:Panel>
    <p>Error Message:<br /><asp:Label ID="exMessage" runat="server" /></p>
    <pre><asp:Label ID="exTrace" runat="server" Visible="false" /></pre>
    <p>Return to the <a href="Default.aspx">Default Page</a></p>
</body>
</html>
