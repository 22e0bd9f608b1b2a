<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FxScanSettings.aspx.cs" Inherits="WelsaRix.OpenApi.Web.FxScanSettings" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>WelsaRix Fax - Scan Settings</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:RadioButton ID="rbtnSimplex" runat="server" GroupName="Sides" Text="Simplex" Checked="true" />
        <asp:RadioButton ID="rbtnDuplex" runat="server" GroupName="Sides" Text="Duplex" />
        <br />
        <asp:ImageButton ID="btnStart" runat="server" ImageUrl="~/images/blank.gif" Width="32" Height="32"
            AlternateText="Start Scan" OnClick="btnStart_Click" />
        <asp:Label ID="lblStartScan" runat="server" Text="Start Scan" />
        <br />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
