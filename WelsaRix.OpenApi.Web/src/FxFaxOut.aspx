<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FxFaxOut.aspx.cs" Inherits="WelsaRix.OpenApi.Web.FxFaxOut" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>WelsaRix Fax - Fax Out</title>
    <asp:Literal ID="activeStyleSheet" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="LabelTitle" runat="server" Text="Fax Out" Font-Bold="true" />
        <br />
        <asp:Label ID="LabelResult" runat="server" />
    </form>
</body>
</html>
