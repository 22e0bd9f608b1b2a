<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="fxCoverPage.aspx.cs" Inherits="WelsaRix.OpenApi.Web.fxCoverPage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>WelsaRix Fax - Cover Page</title>
    <asp:Literal ID="activeStyleSheet" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="LabelTitle" runat="server" Text="Cover Page" Font-Bold="true" />
        <asp:Button ID="ButtonBack" runat="server" Text="Back" OnClick="ButtonBack_Click" />
        <asp:Button ID="ButtonSelect" runat="server" Text="Select" OnClick="ButtonSelect_Click" />
        <asp:RadioButtonList ID="RadioBtnCoverPages" runat="server" DataTextField="CoverPageName" DataValueField="CoverPageID" />
    </form>
</body>
</html>
