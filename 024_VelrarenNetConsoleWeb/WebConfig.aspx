<%@ Page Language="C#" AutoEventWireup="true" Inherits="Velraren.Net.Console.Web.WebConfig" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Web configuration</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="textWebServerIdFile" runat="server" />
        <asp:Button ID="buttonWebConfigSave" runat="server" Text="Save" OnClick="saveWebConfig" />
    </form>
</body>
</html>
