/*
 * Runs once when the application starts. It registers areas, the global error filter and the
 * default route. It then loads the database providers and general settings and sets the pt-BR UI
 * culture.
 */
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.eColdWeb
{
    /// <summary>
    /// The site's start, in eMonitor's pattern: filters, routes (ProcessedDocuments/Index by
    /// default), the database providers, the general settings and the pt-BR culture.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters) => filters.Add(new HandleErrorAttribute());

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handler resources are kept out of MVC routing so they reach their
            // handlers and not a controller.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "ProcessedDocuments", action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
            RegisterProviders.RegisterAllProviders();
            GeneralSettings.Instance.Load();
            // Only the thread running Application_Start gets this culture; threads serving later
            // requests are not set by this line.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }
    }
}
