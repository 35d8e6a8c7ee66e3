<%@ Control Language="C#" AutoEventWireup="true" Inherits="EllaBex.MasterData.ReportFilter" %>
<table class="report-filter">
    <tr><td>From (dd/mm/yyyy)</td><td><asp:TextBox ID="txtStartDate" runat="server" /></td>
        <td>To (dd/mm/yyyy)</td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
    <tr><td>Sites</td><td><asp:ListBox ID="lstSites" runat="server" SelectionMode="Multiple" /></td>
        <td>Car types</td><td><asp:ListBox ID="lstCarTyp" runat="server" SelectionMode="Multiple" /></td></tr>
    <tr><td><%= AgentList == "PartyTyp" ? "Customer types" : "Transport companies" %></td><td><asp:ListBox ID="lstAgent" runat="server" SelectionMode="Multiple" /></td>
        <td>Licenses / provinces (comma-separated)</td><td><asp:TextBox ID="txtLicense" runat="server" /> <asp:TextBox ID="txtState" runat="server" /></td></tr>
</table>
