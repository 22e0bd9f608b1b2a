<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="WelsaRix.OpenApi.Web.Login" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>WelsaRix Fax - Login</title>
    <asp:Literal ID="activeStyleSheet" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Label ID="LabelUserName" runat="server" Text="User Name" AssociatedControlID="TextBoxUserName" /></td>
                <td>
                    <asp:TextBox ID="TextBoxUserName" runat="server" />
                    <asp:RequiredFieldValidator ID="RfvUserName" runat="server" ControlToValidate="TextBoxUserName"
                        ErrorMessage="User name is required" Text="*" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="LabelPassword" runat="server" Text="Password" AssociatedControlID="TextBoxPassword" /></td>
                <td>
                    <asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="RfvPassword" runat="server" ControlToValidate="TextBoxPassword"
                        ErrorMessage="Password is required" Text="*" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="ButtonSubmit" runat="server" Text="Login" OnClick="ButtonSubmit_Click" />
                    <asp:Button ID="btnRequestPwd" runat="server" Text="Request Password" CausesValidation="false" Visible="false" />
                </td>
            </tr>
        </table>
        <asp:ValidationSummary ID="ValidationSummary" runat="server" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
