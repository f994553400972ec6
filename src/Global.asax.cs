/*
 * Sets up the application at start: it registers every area's routes, a global error-handling
 * filter, and a default route that maps paths to controller, action and optional id.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace MvcListViewEditing {
  public class MvcApplication : HttpApplication {
    public static void RegisterGlobalFilters(GlobalFilterCollection filters) {
      filters.Add(new HandleErrorAttribute());
    }

    public static void RegisterRoutes(RouteCollection routes) {
      // Requests for .axd handlers bypass routing and go straight to their handlers.
      routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

      // With these defaults, '/' goes to HomeController.Index and '/Home/Read' goes to Read.
      routes.MapRoute("Default", // Route name
                      "{controller}/{action}/{id}", // URL with parameters
                      new {
                        controller = "Home",
                        action = "Index",
                        id = UrlParameter.Optional
                      } // Parameter defaults
                );
    }

    protected void Application_Start() {
      AreaRegistration.RegisterAllAreas();

      RegisterGlobalFilters(GlobalFilters.Filters);
      RegisterRoutes(RouteTable.Routes);
    }
  }
}
