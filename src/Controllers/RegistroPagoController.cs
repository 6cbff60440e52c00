/*
 * Serves the payment registration page, emails the payment data a client submits, and returns plan
 * types and active coverage areas as JSON for the page's lists. Each JSON action opens its own
 * data context, selects only the id and name columns, runs the query with ToList, disposes the
 * context and then serializes the list.
 */
using Model;
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;


namespace WebPiloto.Controllers
{
    public class RegistroPagoController : Controller
    {
     
        // GET: RegistroPago
        public ActionResult Registro_Pago_I()
        {
            return View();
        }
       
        /// <summary>
        /// Returns 1 when the message was handed to the SMTP server and 0 if any step throws. The
        /// exception is not passed on, so callers only see the flag.
        /// </summary>
        public int Enviar_Email(Model.Datos_Correo datos)
        {
            int result = 0;
            System.Net.Mail.SmtpClient smtp = new SmtpClient();
            try
            {
                System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
                message.From = new System.Net.Mail.MailAddress("notificaciones@empresa.example");
                message.To.Add("pagos@empresa.example");

                message.Subject = "Registro de Pago";
                message.Body = "Cliente: " + datos.nombre_cliente +
                    "\nCorreo: " + datos.correo +
                    "\nDni: " + datos.dni +
                    "\nNº Operacion: " + datos.nro_operacion +
                    "\nCobertura: " + datos.distrito +
                    "\nTipo Servicio: " + datos.tipo_servicio;

                smtp.Host = "smtp.gmail.com";
                smtp.Port = 587;
                smtp.Credentials = new System.Net.NetworkCredential("notificaciones@empresa.example", "<SMTP_PASSWORD>");
                smtp.EnableSsl = true;

                // This is set before Send, so a throw from Send goes to the catch, which puts it
                // back to 0.
                result = 1;

                smtp.Send(message);
            }
            catch (Exception ex)
            {
                result = 0;
            }
            finally
            {
                // Runs on success and on failure, releasing the client's connection.
                smtp.Dispose();
            }

            return result;
        }



        public JsonResult Listar_TipoServicio()
        {
            BaseDatosDataContext db = new BaseDatosDataContext();
            // ToList runs the query now. A deferred query run after the context is disposed on the
            // next line would fail.
            var tipo_plan = db.t_tipo_plan.Select(p=>new { p.id_tipo_plan,p.tipo_plan}).ToList();
            db.Dispose();
            return Json(tipo_plan, JsonRequestBehavior.AllowGet);
        }

        public JsonResult Listar_Cobertura()
        {
            BaseDatosDataContext db = new BaseDatosDataContext();
            // Lists only rows whose estado equals 1.
            var cobertura = db.t_cobertura.Where(p => p.estado.Equals(1)).Select(p => new { p.id_cobertura, p.cobertura }).ToList();
            db.Dispose();
            return Json(cobertura, JsonRequestBehavior.AllowGet);
        }






    }
}
