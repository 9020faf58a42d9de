<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<MvcSite.Product>" %>
<html><body>
<h1>Delete <%: Model.Nombre %>?</h1>
<%: Html.ValidationSummary() %>
<% using (Html.BeginForm()) { %>
<input type="hidden" name="flag" value="yes" />
<input type="submit" value="Delete" />
<% } %>
</body></html>
