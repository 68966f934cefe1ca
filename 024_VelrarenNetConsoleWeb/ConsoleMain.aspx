<%@ Page Language="C#" AutoEventWireup="true" Inherits="Velraren.Net.Console.Web.ConsoleMain" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Administration Console</title>
</head>
<body>
    <form id="mainForm" runat="server">
        <div id="silverlightControlHost" runat="server">
            <object data="data:application/x-silverlight-2," type="application/x-silverlight-2" width="100%" height="100%">
                <param name="source" value="ClientBin/Velraren.Net.Console.xap" />
                <param name="initParams" value="ServerUrl=<%= ServerUrl %>" />
            </object>
        </div>
        <asp:Panel ID="ErrorPanel" runat="server" Visible="false">
            <asp:Label ID="ExceptionLabel" runat="server" />
            <asp:Button ID="RefreshButton" runat="server" Text="Refresh" OnClick="RefreshButtonClick" />
        </asp:Panel>
    </form>
</body>
</html>
