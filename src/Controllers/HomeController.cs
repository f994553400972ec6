/*
 * Serves product data as JSON. Read lists each product's ID, name and discontinued flag. Update
 * binds those three fields, writes the two editable ones back through a short-lived context and
 * echoes the record. Index and About only render views.
 */
using MvcListViewEditing.Models;

namespace MvcListViewEditing.Controllers
{
    using System;
    using System.Linq;
    using System.Web.Mvc;

    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Message = "Welcome to ASP.NET MVC!";

            return View();
        }

        public ActionResult Read()
        {
            using (var context = new NorthwindEntities())
            {
                // ToList runs the query while the context is still open, because the JsonResult
                // serializes after the context has been disposed.
                var products = context.Products.Select(p => new
                {
                    p.ProductID,
                    p.ProductName,
                    p.Discontinued
                }).ToList();

                return Json(products);
            }
        }

        public ActionResult Update([Bind(Include = "ProductID,ProductName,Discontinued")] Product product)
        {
            if (ModelState.IsValid)
            {
                using (var context = new NorthwindEntities())
                {
                    // Attaching leaves the entity Unchanged, so only the two columns marked next
                    // go into the UPDATE, matched on ProductID.
                    context.Products.Attach(product);
                    var entry = context.ObjectStateManager.GetObjectStateEntry(product);
                    entry.SetModifiedProperty("ProductName");
                    entry.SetModifiedProperty("Discontinued");
                    context.SaveChanges();
                }
            }

            return Json(new[] { product });
        }

        public ActionResult About()
        {
            return View();
        }
    }
}
