/*
 * Returns plain views; the class carries no Seguridad attribute, so these actions run without its
 * session check.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace WebPiloto.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult Login()
        {
            return View();
        }
        public ActionResult CrearUsuario()
        {
            return View();
        }

    }
}
