<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FxAddressBookType.aspx.cs" Inherits="WelsaRix.OpenApi.Web.FxAddressBookType" EnableEventValidation="false" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>WelsaRix Fax - Address Book</title>
    <asp:Literal ID="activeStyleSheet" runat="server" />
</head>
<body>
    <%-- EnableEventValidation is off: the code-behind posts "Select$n" from a click on a grid row. --%>
    <form id="Form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Image ID="ImgWelsaRixLogo" runat="server" ImageUrl="~/images/blank.gif" AlternateText="WelsaRix" />
                <asp:Label ID="LabelTitle" runat="server" Text="WelsaRix Address Book" Font-Bold="true" />
                <asp:Button ID="ButtonBack" runat="server" Text="Back" OnClick="ButtonBack_Click" />
                <asp:Button ID="ButtonViewRecp" runat="server" Text="Recipient" OnClick="ButtonViewRecp_Click" />
                <br />
                <asp:ImageButton ID="ImgButtonWelsarixAddr" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
                    AlternateText="WelsaRix Address Book" OnClick="ImgButtonWelsarixAddress_Click" />
                <asp:ImageButton ID="ImgButtonManualEntry" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
                    AlternateText="Manual Entry" OnClick="ImgButtonManualEntry_Click" />
                <asp:Label ID="LabelSearch" runat="server" Text="Search" AssociatedControlID="TextBoxSearch" />
                <asp:TextBox ID="TextBoxSearch" runat="server" />
                <asp:ImageButton ID="ImgButtonSearch" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
                    AlternateText="Search" OnClick="ImgButtonSearch_Click" />
                <asp:Button ID="ButtonSave" runat="server" Text="Save" ValidationGroup="Manual" OnClick="ButtonSave_Click" />
                <asp:Panel ID="PanelManualEntry" runat="server">
                    <asp:Label ID="LabelManualHeader" runat="server" Text="Enter the recipient" />
                    <table>
                        <tr>
                            <td><asp:Label ID="LabelRecipient" runat="server" Text="Recipient Name" AssociatedControlID="TextBoxRecipientName" /></td>
                            <td><asp:TextBox ID="TextBoxRecipientName" runat="server" /></td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="LabelCompanyName" runat="server" Text="Company" AssociatedControlID="TextBoxCompanyName" /></td>
                            <td><asp:TextBox ID="TextBoxCompanyName" runat="server" /></td>
                        </tr>
                        <tr>
                            <td><asp:Label ID="LabelFax" runat="server" Text="Fax" AssociatedControlID="TextBoxFax" /></td>
                            <td>
                                <asp:TextBox ID="TextBoxFax" runat="server" />
                                <asp:RequiredFieldValidator ID="RfvFax" runat="server" ControlToValidate="TextBoxFax"
                                    ErrorMessage="Fax number is required" Text="*" ValidationGroup="Manual" />
                            </td>
                        </tr>
                    </table>
                    <%-- Filled by the code-behind but not used by this version's pages. --%>
                    <asp:RadioButtonList ID="RadioBtnAddressBookType" runat="server" Visible="false" />
                    <asp:ListBox ID="ListBoxManualAddedRecp" runat="server" Visible="false" />
                    <asp:Button ID="ButtonAddManualRecipient" runat="server" Text="Add" ValidationGroup="Manual"
                        OnClick="ButtonAddManualRecipient_Click" />
                    <asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="Manual" />
                </asp:Panel>
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="AddressBookType"
                    AllowPaging="true" PageSize="10"
                    OnPageIndexChanging="GridView1_PageIndexChanging" OnPageIndexChanged="GridView1_PageIndexChanged"
                    OnRowDataBound="GridView1_RowDataBound">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:CheckBox ID="CheckBoxSel" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="AddressBookTypeName" HeaderText="Address Book" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="LabelPage" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
