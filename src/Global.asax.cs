/*
 * At application start, registers all MVC areas, then the route table built by RouteConfig.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebPiloto
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
