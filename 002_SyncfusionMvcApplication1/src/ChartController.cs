/*
 * Loads all orders-view rows and passes them to the Chart view as ViewBag.datasource.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SyncfusionMvcApplication1.Models;

namespace SyncfusionMvcApplication1
{
    public class ChartController : Controller
    {
        public ActionResult Chart()
        {
            var ds = new NorthwindDataContext();
            // ToList runs the query before the context is disposed.
            List<OrdersView> data = ds.OrdersViews.ToList();
            ds.Dispose();
            ViewBag.datasource = data;
            return View();
        }
    }
}
