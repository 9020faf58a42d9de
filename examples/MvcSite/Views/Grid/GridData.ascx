<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<IEnumerable<MvcSite.Product>>" %>
<table>
<% foreach (var p in Model) { %>
<tr><td><%: p.Id %></td><td><%: p.Nombre %></td><td><%: p.Precio %></td></tr>
<% } %>
</table>
