/*
 * Contract for a GET action returning JSON results filtered by a query string.
 */
using System.Web.Mvc;

namespace Braradex.Mvc.Controller.Contracts
{
	public interface IJsonSearchBase
	{
		[HttpGet]
		JsonResult SearchByFilter(string query);
	}
}
