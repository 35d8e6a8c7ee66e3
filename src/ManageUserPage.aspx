<%@ Page Title="Manage users" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="EllaBex.ManageUserPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="EllaBex.MDataContext" SelectMethod="GetUsers" />
    <asp:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="EllaBex.MDataContext" SelectMethod="GetSites" />
    <asp:ObjectDataSource ID="ObjectDataSource3" runat="server" TypeName="EllaBex.MDataContext" SelectMethod="GetUserTypes" />
    <asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="Id" HeaderText="Id" />
            <asp:BoundField DataField="UserName" HeaderText="User name" />
            <asp:BoundField DataField="Display" HeaderText="Display" />
            <asp:BoundField DataField="UserType" HeaderText="Level" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton runat="server" CommandName="SelectUser" CommandArgument='<%# Eval("Id") %>' Text="Select" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate>
        <asp:HiddenField ID="user_id_hd" runat="server" />
        <p>User <asp:TextBox ID="lblLogName" runat="server" ReadOnly="true" />
           <asp:TextBox ID="txtName" runat="server" ReadOnly="true" /> <asp:TextBox ID="txtLastName" runat="server" ReadOnly="true" /></p>
        <p>Level <asp:DropDownList ID="DropDownList1" runat="server" DataSourceID="ObjectDataSource3" DataTextField="Name" DataValueField="Id"
               AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /></p>
        <p>Site <asp:DropDownList ID="DropDownList2" runat="server" DataSourceID="ObjectDataSource2" DataTextField="Name" DataValueField="Code" />
           <asp:Button ID="Button1" runat="server" Text="Add site" OnClick="Button1_Click" />
           <asp:Button ID="Button2" runat="server" Text="Remove site" OnClick="Button2_Click" /></p>
        <asp:GridView ID="GridView2" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
