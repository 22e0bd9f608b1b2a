<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="fxFaxOption.aspx.cs" Inherits="WelsaRix.OpenApi.Web.fxFaxOption" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>WelsaRix Fax - Fax Options</title>
    <asp:Literal ID="activeStyleSheet" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="LabelTitle" runat="server" Text="Fax Options" Font-Bold="true" />
        <asp:Button ID="ButtonBack" runat="server" Text="Back" OnClick="ButtonBack_Click" />
        <asp:Button ID="ButtonSave" runat="server" Text="Save" OnClick="ButtonSave_Click" />
        <table>
            <tr>
                <td><asp:Label ID="LabelBillingCode" runat="server" Text="Billing Code" AssociatedControlID="TextBoxBillingCode" /></td>
                <td><asp:TextBox ID="TextBoxBillingCode" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LabelSchedule" runat="server" Text="Schedule" AssociatedControlID="TextBoxSchedule" /></td>
                <td><asp:TextBox ID="TextBoxSchedule" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LabelTracking" runat="server" Text="Tracking" AssociatedControlID="TextBoxTracking" /></td>
                <td><asp:TextBox ID="TextBoxTracking" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LabelEmailNotify" runat="server" Text="Notify Email" AssociatedControlID="TextBoxEmailNotify" /></td>
                <td><asp:TextBox ID="TextBoxEmailNotify" runat="server" /></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:CheckBox ID="CheckBoxNotifyOnSuccess" runat="server" Text="Notify on success" />
                    <asp:CheckBox ID="CheckBoxNotifyOnFail" runat="server" Text="Notify on failure" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
