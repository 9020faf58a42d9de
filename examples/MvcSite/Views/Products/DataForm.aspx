<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<MvcSite.Product>" %>
<html><body>
<h1>Product</h1>
<%: Html.ValidationSummary() %>
<% using (Html.BeginForm("DataForm", "Products")) { %>
<%: Html.HiddenFor(m => m.Id) %>
<p>Name <%: Html.TextBoxFor(m => m.Nombre) %></p>
<p>Price <%: Html.TextBoxFor(m => m.Precio) %></p>
<input type="submit" value="Save" />
<% } %>
</body></html>
