<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FxSelectedRecp.aspx.cs" Inherits="WelsaRix.OpenApi.Web.FxSelectedRecp" EnableEventValidation="false" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>WelsaRix Fax - Selected Recipients</title>
    <asp:Literal ID="activeStyleSheet" runat="server" />
</head>
<body>
    <%-- EnableEventValidation is off: the code-behind posts "Select$n" from a click on a grid row. --%>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Image ID="hdr1" runat="server" ImageUrl="~/images/blank.gif" AlternateText="WelsaRix" />
        <asp:Label ID="lblTitle" runat="server" Text="Selected Recipients" Font-Bold="true" />
        <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
        <br />
        <asp:Label ID="lblSearch" runat="server" Text="Search" AssociatedControlID="txtSearch" />
        <asp:TextBox ID="txtSearch" runat="server" />
        <asp:ImageButton ID="imgSearch" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
            AlternateText="Search" OnClick="imgSearch_Click" />
        <asp:Button ID="btnRemove" runat="server" Text="Remove" OnClick="btnRemove_Click" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="AddressID"
            AllowPaging="true" PageSize="10"
            OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound"
            OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkSelect" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RecipientName" HeaderText="Name" />
                <asp:BoundField DataField="RecipientCompany" HeaderText="Company" />
                <asp:BoundField DataField="RecipientFax" HeaderText="Fax" />
            </Columns>
        </asp:GridView>
        <asp:Label ID="lblPage" runat="server" />
    </form>
</body>
</html>
