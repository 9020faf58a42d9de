<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<html><body>
<h1>Grid of <%: ViewBag.Count %> products</h1>
<p>Rows from <%: ViewBag.Start %>, <%: ViewBag.ItemsPerPage %> a page, by <%: ViewBag.OrderBy %>: <%: Html.ActionLink("rows", "GridData") %></p>
</body></html>
