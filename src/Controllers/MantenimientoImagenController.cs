/*
 * Serves the image-maintenance pages, shows the logged-in user's email, clears the session marker
 * on logout and sends a fixed recovery message over SMTP. The actions share state only through
 * Session["idusuario"], which Seguridad reads before each action here and CerrarSesion_Usuario
 * blanks.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebPiloto.Filtro;

namespace WebPiloto.Controllers
{
    /// <summary>
    /// Seguridad runs before every action of this controller and redirects when no user id is in
    /// session.
    /// </summary>
    [Seguridad]
    public class MantenimientoImagenController : Controller
    {
        // GET: MantenimientoImagen
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Vista_MantImagenes()
        {
            try
            {
                BaseDatosDataContext c_BD_empresa = new BaseDatosDataContext();
                var c_idusuario = Session["idusuario"];
                // First throws when no row matches; the empty catch then leaves ViewBag.usuario
                // unset and the view still renders.
                var c_usuario = c_BD_empresa.t_usuario.Where(p => p.idusuario.Equals(c_idusuario)).First().email;
                ViewBag.usuario = c_usuario;

            }
            catch (Exception ex)
            {


            }

            return View();
        }

         

        public int CerrarSesion_Usuario()
        {
            int c_confirmacion = 1;
            try
            {
                // An empty string still counts as logged out, because Seguridad checks for both
                // null and "".
                Session["idusuario"] = "";

            }
            catch (Exception ex)
            {
                c_confirmacion = 0;


            }
            return c_confirmacion;
        }

        public int Enviar_Email_Recuperacion(string correo)
        {
            int c_confirmacion = 0;

            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
            System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();

            try
            {

                //Correo
                mail.From = new System.Net.Mail.MailAddress("notificaciones@correo.example");
                mail.To.Add(correo);
                mail.Subject = "Recuperacion de Contraseña";
                mail.Body = "Comunicarse: Con el Desarrollador Pagina Web"
                             + "\n" + "Celular: 000000000 "
                             + "\n" + "Direccion: Calle Ejemplo 123 "
                             + "\n" + "Todos los Derechos Reservado 2020 "
                             + "\n" + "https://www.google.com";

                //Configuracion SMTP Gmail
                smtp.Host = "smtp.gmail.com";
                smtp.Port = 587;
                smtp.Credentials = new System.Net.NetworkCredential("notificaciones@correo.example", "<SMTP_PASSWORD>");
                smtp.EnableSsl = true;

                // This is set before Send, so a failed send is caught and reset to 0; callers get
                // 1 only when sending completes.
                c_confirmacion = 1;
                smtp.Send(mail);
            }
            catch (Exception ex)
            {

                c_confirmacion = 0;
            }
            finally
            {
                // Disposes the client whether Send succeeded or threw.
                smtp.Dispose();
            }

            return c_confirmacion;
        }
    }
}
