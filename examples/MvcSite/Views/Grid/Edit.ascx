<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<MvcSite.Product>" %>
<%: Html.ValidationSummary() %>
<% using (Html.BeginForm()) { %>
<%: Html.HiddenFor(m => m.Id) %>
<p>Name <%: Html.TextBoxFor(m => m.Nombre) %></p>
<p>Price <%: Html.TextBoxFor(m => m.Precio) %></p>
<input type="submit" value="Save" />
<% } %>
