<%@ Page Title="User info" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="EllaBex.UserInfoPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <h2><asp:Label ID="lblReportName" runat="server" Text="User info" /></h2>
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel6" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <asp:Label ID="lblRecordCount" runat="server" />
        <CR:CrystalReportViewer ID="CrystalReportViewer2" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
