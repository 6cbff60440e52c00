/*
 * Stops an action when Session["idusuario"] is null or an empty string by setting a redirect
 * result to the default route's page, so the action itself never runs.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace WebPiloto.Filtro
{
    public class Seguridad : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            object c_idusuario = System.Web.HttpContext.Current.Session["idusuario"];
            if (c_idusuario == null || c_idusuario.Equals(""))
            {
                filterContext.Result = new RedirectResult("~/PaginaPrincipal/paginaFront_2");
            }

            base.OnActionExecuting(filterContext);
        }
    }
}
