<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<MvcSite.Product>" %>
<html><body>
<h1><%: Model.Nombre %></h1>
<p>Id <%: Model.Id %>, price <%: Model.Precio %></p>
</body></html>
