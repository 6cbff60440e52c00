/*
 * Maps URLs as controller/action/id and skips .axd handler requests. An empty path goes to
 * PaginaPrincipal/paginaFront_2, the same page Seguridad redirects to.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebPiloto
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "PaginaPrincipal", action = "paginaFront_2", id = UrlParameter.Optional }
            );

        }
    }
}
