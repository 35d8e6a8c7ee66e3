<%@ Page Title="Site time usage" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="EllaBex.ReportSiteTimeUsage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <h2><asp:Label ID="lblReportName" runat="server" Text="Site time usage" /></h2>
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <uc:ReportFilter ID="ReportFilter1" runat="server" AgentList="Agent" />
        Top <asp:TextBox ID="txtTakTop" runat="server" Text="5" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel5" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <asp:Button ID="btn_CreateReport" runat="server" Text="Create Report" OnClick="btn_CreateReport_Click" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel6" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <asp:Label ID="lblRecordCount" runat="server" />
        <CR:CrystalReportViewer ID="CrystalReportViewer2" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
