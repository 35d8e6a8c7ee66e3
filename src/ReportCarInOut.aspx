<%@ Page Title="Car in/out" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="EllaBex.ReportCarInOut" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <h2><asp:Label ID="lblReportName" runat="server" Text="Car in/out" /></h2>
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <uc:ReportFilter ID="ReportFilter1" runat="server" AgentList="Agent" />
        License <asp:TextBox ID="txtCarLicens" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel5" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <asp:Button ID="btn_CreateReport" runat="server" Text="Create Report" OnClick="btn_CreateReport_Click" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel6" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <asp:Label ID="lblRecordCount" runat="server" />
        <CR:CrystalReportViewer ID="CrystalReportViewer2" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
