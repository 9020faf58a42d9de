<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<html><body>
<h1>Products</h1>
<p><%: Html.ActionLink("List", "Items") %> | <%: Html.ActionLink("New", "DataForm") %> | <%: Html.ActionLink("Grid", "Index", "Grid") %> | <%: Html.ActionLink("Action log", "Log") %></p>
</body></html>
