/*
 * Returns a partial view, and sends a short payment email with the client's name, address and DNI
 * through an SMTP server over SSL on port 587.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace WebPiloto.Controllers
{
    public class SoloCorreoController : Controller
    {
        // GET: SoloCorreo
        public ActionResult mostrarPaginaParcial()
        {
            return PartialView("prueba_1");
        }

        /// <summary>
        /// Any send failure is rethrown with the original exception as its inner exception, so 1 is
        /// the only value ever returned and callers must catch the exception to detect failure.
        /// </summary>
        public int Enviar_Email(Model.Datos_Correo datos)
        {
            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
            message.From = new System.Net.Mail.MailAddress("correo@gmail.com");
            message.To.Add("correo@hotmail.com");

            message.Subject = "Registro de Pago";
            message.Body = "Cliente: " + datos.nombre_cliente +
                "\nCorreo: " + datos.correo +
                "\nDni: " + datos.dni;

            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
            smtp.Host = "smtp.gmail.com";
            smtp.Port = 587;
            smtp.Credentials = new System.Net.NetworkCredential("correo@gmail.com", "++++++++++");
            smtp.EnableSsl = true;

            try
            {

               
                smtp.Send(message);

            }
            catch (Exception ex)
            {

                throw new Exception("No se ha podido enviar el email",ex);
            }
            finally
            {
                // Disposes the client whether the send succeeded or threw.
                smtp.Dispose();
            }
            return 1;
        }

    }
}
