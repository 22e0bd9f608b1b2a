<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WelsaRix.OpenApi.Web.Default" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>WelsaRix Fax</title>
    <asp:Literal ID="activeStyleSheet" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <%-- The note's text box stays outside the panel: Mono indents a text area's text inside it. --%>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Label ID="LabelTitle" runat="server" Text="Send Fax" Font-Bold="true" />
                <asp:Button ID="ButtonExit" runat="server" Text="Exit" OnClick="ButtonExit_Click" />
                <asp:Button ID="ButtonContinue" runat="server" Text="Continue" OnClick="ButtonContinue_Click" />
                <br />
                <asp:Label ID="LabelError" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <table>
            <tr>
                <td><asp:Label ID="LabelSenderName" runat="server" Text="Sender Name" AssociatedControlID="TextBoxSenderName" /></td>
                <td><asp:TextBox ID="TextBoxSenderName" runat="server" /></td>
                <td><asp:Label ID="LabelSendercompany" runat="server" Text="Sender Company" AssociatedControlID="TextBoxSenderCompany" /></td>
                <td><asp:TextBox ID="TextBoxSenderCompany" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LabelSubject" runat="server" Text="Subject" AssociatedControlID="TextBoxSubject" /></td>
                <td><asp:TextBox ID="TextBoxSubject" runat="server" /></td>
                <td><asp:Label ID="LabelNote" runat="server" Text="Note" AssociatedControlID="TextBoxNote" /></td>
                <td><asp:TextBox ID="TextBoxNote" runat="server" TextMode="MultiLine" Rows="3" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LabelRecpName" runat="server" Text="Recipient Name" AssociatedControlID="TextBoxRecpName" /></td>
                <td><asp:TextBox ID="TextBoxRecpName" runat="server" /></td>
                <td><asp:Label ID="LabelRecpCompany" runat="server" Text="Recipient Company" AssociatedControlID="TextBoxRecpComp" /></td>
                <td><asp:TextBox ID="TextBoxRecpComp" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LabelFaxNumber" runat="server" Text="Fax Number" AssociatedControlID="TextBoxFaxNumber" /></td>
                <td><asp:TextBox ID="TextBoxFaxNumber" runat="server" /></td>
                <td><asp:Label ID="LabelPriority" runat="server" Text="Priority" AssociatedControlID="DropDownListPriority" /></td>
                <td>
                    <asp:DropDownList ID="DropDownListPriority" runat="server">
                        <asp:ListItem Text="Low" Value="10" />
                        <asp:ListItem Text="Normal" Value="50" Selected="True" />
                        <asp:ListItem Text="High" Value="90" />
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td colspan="2"><asp:Label ID="LabelQFaxNote" runat="server" Text="Enter a fax number, or add recipients from the address book." /></td>
                <td colspan="2"><asp:CheckBox ID="CheckBoxHold" runat="server" Text="Hold" /></td>
            </tr>
        </table>
        <asp:ImageButton ID="ImgButtonFaxOptions" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
            AlternateText="Fax Options" OnClick="ImgButtonFaxOptions_Click" />
        <asp:Label ID="LabelFaxOptions" runat="server" Text="Fax Options" />
        <asp:ImageButton ID="ImgButtonCoverPages" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
            AlternateText="Cover Page" OnClick="ImgButtonCoverPages_Click" />
        <asp:Label ID="LabelCoverPage" runat="server" Text="Cover Page" />
        <asp:ImageButton ID="ImgButtonAddRecp" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
            AlternateText="Address Book" OnClick="ImgButtonAddRecp_Click" />
        <asp:Label ID="LabelRecipient" runat="server" Text="Recipients" />
    </form>
</body>
</html>
