<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<List<MvcSite.Product>>" %>
<html><body>
<h1>Products</h1>
<table>
<% foreach (var p in Model) { var ide = Braradex.Mvc.Security.WebUtils.Encrypt(p.Id.ToString()); %>
<tr><td><%: p.Id %></td><td><%: p.Nombre %></td><td><%: p.Precio %></td>
<td><%: Html.ActionLink("Details", "Details", new { id = p.Id }) %> <a href="<%: Url.Action("DataForm", new { ide }) %>">Edit</a> <a href="<%: Url.Action("Delete", new { ide }) %>">Delete</a></td></tr>
<% } %>
</table>
</body></html>
