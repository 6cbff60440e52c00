/*
 * Serves the site's pages and the AJAX endpoints behind them, using a LINQ to SQL data context for
 * plans, plan types, coverage areas, users and two stored images. guardarImagenes takes a
 * "header,base64" string, stores the header text and the decoded bytes for image id 1 or 2, and
 * paginaFront_2 and ConsultarImagenes rebuild the same "header,base64" form for display.
 * ValidarUsuario and guardarUsuarios hash passwords the same way, so a password stored by one can
 * be matched by the other. ValidarUsuario writes the user id and email into Session, and
 * paginaFront_2 resets the id to an empty string. Both mail methods send through a fixed SMTP host
 * on port 587 with SSL.
 */
using Model;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;

namespace WebPiloto.Controllers
{
    public class PaginaPrincipalController : Controller
    {
        /// <summary>
        /// Set by guardarImagenes to the position of the last '/' in the incoming image string. If
        /// no '/' is found it keeps its current value, which is 0 on a new instance.
        /// </summary>
        private int indice_final;

        public ActionResult Index2()
        {
            return View();
        }

        public ActionResult pagina_restaurante()
        {
            return View();
        }

        public ActionResult paginaRestaurante_2()
        {
            return View();
        }

        public ActionResult paginaFront()
        {
            return View();
        }

        public ActionResult paginaIconos()
        {
            return View();
        }

        /// <summary>
        /// Builds the image 1 and image 2 strings the same way as paginaFront_2, but uses red2.jpg
        /// when there is no single matching row.
        /// </summary>
        public static void RetornarImagenes()
        {
            BaseDatosDataContext bd = new BaseDatosDataContext();
            Recuperar_Imagen imagenes = new Recuperar_Imagen();

            int cantidad1 = 0;
            int cantidad2 = 0;
            try
            {
                cantidad1 = (from p in bd.tb_imagen_maestro
                             where p.idimagen_maestro == 1
                             select p).Count();
                cantidad2 = (from p in bd.tb_imagen_maestro
                             where p.idimagen_maestro == 2
                             select p).Count();
                // Only exactly one row counts as present; zero rows, or more than one, take the
                // fallback path.
                if (cantidad1 == 1)
                {
                    string cabecera1 = (from p in bd.tb_imagen_maestro
                                        where p.idimagen_maestro == 1
                                        select p).First().cabezera_foto;
                    Binary binary = (from p in bd.tb_imagen_maestro
                                     where p.idimagen_maestro == 1
                                     select p).First().foto;
                    // Header and base64 data are joined with a comma, the same split that
                    // guardarImagenes makes when storing.
                    imagenes.imagen_1 = cabecera1 + "," + Convert.ToBase64String(binary.ToArray());
                }
                else
                {
                    imagenes.imagen_1 = "../Imagen/imagenes_Front/red2.jpg";
                }
                if (cantidad2 == 1)
                {
                    string cabecera2 = (from p in bd.tb_imagen_maestro
                                        where p.idimagen_maestro == 2
                                        select p).First().cabezera_foto;
                    Binary binary2 = (from p in bd.tb_imagen_maestro
                                      where p.idimagen_maestro == 2
                                      select p).First().foto;
                    imagenes.imagen_2 = cabecera2 + "," + Convert.ToBase64String(binary2.ToArray());
                    // Returning here skips the fallback assignment that follows, so that line only
                    // runs when image 2 is not found.
                    return;
                }
                imagenes.imagen_2 = "../Imagen/imagenes_Front/red2.jpg";
            }
            catch (Exception ex)
            {
            }
        }

        public ActionResult paginaFront_2()
        {
            // Clears the logged-in user id in Session; ValidarUsuario sets it again after a
            // successful login.
            Session["idusuario"] = "";
            BaseDatosDataContext bd = new BaseDatosDataContext();
            Recuperar_Imagen imagenes = new Recuperar_Imagen();

            int cantidad1 = 0;
            int cantidad2 = 0;
            try
            {


                cantidad1 = (from p in bd.tb_imagen_maestro
                             where p.idimagen_maestro == 1
                             select p).Count();
                cantidad2 = (from p in bd.tb_imagen_maestro
                             where p.idimagen_maestro == 2
                             select p).Count();

                // Image 1 is shown from the database only when exactly one row has id 1; otherwise
                // red3.jpg is used.
                if (cantidad1 == 1)
                {
                    string cabecera1 = (from p in bd.tb_imagen_maestro
                                        where p.idimagen_maestro == 1
                                        select p).First().cabezera_foto;
                    string foto1 = Convert.ToBase64String((from p in bd.tb_imagen_maestro
                                              where p.idimagen_maestro == 1
                                              select p).First().foto.ToArray());
                    imagenes.imagen_1 = cabecera1 + "," + foto1;
                }
                else
                {
                    imagenes.imagen_1 = "../Imagen/imagenes_Front/red3.jpg";
                }
                if (cantidad2 == 1)
                {
                    string cabecera2 = (from p in bd.tb_imagen_maestro
                                        where p.idimagen_maestro == 2
                                        select p).First().cabezera_foto;
                    string foto2 = Convert.ToBase64String((from p in bd.tb_imagen_maestro
                                              where p.idimagen_maestro == 2
                                              select p).First().foto.ToArray());
                    imagenes.imagen_2 = cabecera2 + "," + foto2;
                }
                else
                {
                    imagenes.imagen_2 = "../Imagen/imagenes_Front/red3.jpg";
                }

            }
            catch (Exception ex)
            {
                // If a query throws partway through, any image already built is kept and only the
                // ones still null get red3.jpg. For example, if image 1 was built and the count
                // for image 2 failed, only foto2 falls back.
                imagenes.imagen_1 = imagenes.imagen_1 ?? "../Imagen/imagenes_Front/red3.jpg";
                imagenes.imagen_2 = imagenes.imagen_2 ?? "../Imagen/imagenes_Front/red3.jpg";
            }


            // The view reads both images from ViewBag, as either a path or a "header,base64"
            // string.
            ViewBag.foto1 = imagenes.imagen_1;
            ViewBag.foto2 = imagenes.imagen_2;


            return View();
        }

        /// <summary>
        /// Returns the plans whose tipo_plan equals the given id, with the fields renamed for the
        /// client; no match gives an empty JSON array.
        /// </summary>
        public JsonResult ListarPlanes(int idtipo_plan)
        {
            var plan =
                from p in new BaseDatosDataContext().t_planes_internet
                where p.tipo_plan == idtipo_plan
                select new
                {
                    id_planes_internet = p.id_planes_internet,
                    Plan_internet = p.plan_internet,
                    Mensualidad = p.mensualidad,
                    Velocidad = p.velocidad,
                    Capacidad = p.capacidad
                };

            // AllowGet is needed because ASP.NET MVC refuses to return JSON to GET requests
            // without it.
            return Json(plan, JsonRequestBehavior.AllowGet);
        }

        public ActionResult pagina_Registropago_4()
        {
            return View();
        }

        /// <summary>
        /// Lists every plan type, with no filter, as id and name pairs.
        /// </summary>
        public JsonResult Listar_TipoServicio()
        {
            var tiposer = 
                (from p in new BaseDatosDataContext().t_tipo_plan
                select new
                {
                    id_tipo_plan = p.id_tipo_plan,
                    tipo_plan = p.tipo_plan
                }).ToList();

            return Json(tiposer, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Only coverage rows with estado equal to 1 are returned.
        /// </summary>
        public JsonResult Listar_Cobertura()
        {
            var cobert =
                (from p in new BaseDatosDataContext().t_cobertura
                where p.estado == 1
                select new
                {
                    id_cobertura = p.id_cobertura,
                    cobertura = p.cobertura,
                }).ToList();

            return Json(cobert, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Sends a payment record by mail and returns 1 on success; on failure it throws a new
        /// exception wrapping the original, so callers never receive another return value.
        /// </summary>
        public int Enviar_Email(Datos_Correo datos)
        {
            MailMessage mail = new MailMessage();

            mail.From = new MailAddress("notificaciones@empresa.example");

            mail.To.Add("pagos@empresa.example");
            mail.Subject = "Registro de Pago";
            // Each field of datos goes on its own line of the body; a null field becomes an empty
            // string in the concatenation.
            mail.Body = "Cliente: " + datos.nombre_cliente + "\nCorreo: " + datos.correo + "\nDni: " + datos.dni + "\nNro Operación: " + datos.nro_operacion + "\nTipo de Servicio: " + datos.tipo_servicio + "\nCobertura: " + datos.distrito;

            SmtpClient smtp = new SmtpClient();
            smtp.Host = "smtp.gmail.com";
            smtp.Port = 587;
            smtp.Credentials = new System.Net.NetworkCredential("notificaciones@empresa.example", "<SMTP_PASSWORD>");
            smtp.EnableSsl = true;
            try
            {
                smtp.Send(mail);

                return 1;
            }
            catch (Exception r)
            {
                throw new Exception("No se ha podido enviar el email", r);

            }
            finally
            {
                // The SMTP client is disposed whether the send succeeds or throws.
                smtp.Dispose();
            }
        }

        public ActionResult paginaMantImagenes()
        {
            return View();
        }

        /// <summary>
        /// Stores an image from a "header,base64" string and returns 3 when the name after the last
        /// '/' is img35.jpg, 1 when the row was saved, and 0 on any exception.
        /// </summary>
        public int guardarImagenes(tb_imagen_maestro t_imagen_maestro, string cadenaFoto)
        {
            BaseDatosDataContext baseDatosDataContext = new BaseDatosDataContext();
            int result = 0;
            try
            {
                // The loop stops one character short of the end, so a trailing '/' is not taken as
                // the last one.
                for (int i = 0; i < cadenaFoto.Length - 1; i++)
                {
                    char c = cadenaFoto[i];
                    if ('/' == c)
                    {
                        indice_final = i;
                    }
                }
                // Compares the text after the last '/' found. For "../Imagen/img35.jpg" the last
                // '/' is at index 9, so the substring from 10 is "img35.jpg" and nothing is saved.
                if (cadenaFoto.Substring(indice_final + 1, cadenaFoto.Length - indice_final - 1) == "img35.jpg")
                {
                    result = 3;
                }
                else
                {
                    // Any count other than exactly one row with this id leads to an insert;
                    // exactly one leads to an update of that row.
                    if ((from p in baseDatosDataContext.tb_imagen_maestro
                         where p.idimagen_maestro == t_imagen_maestro.idimagen_maestro
                         select p).Count() != 1)
                    {
                        // Everything before the first comma becomes the header, and the rest is
                        // decoded from base64. For "data:image/png;base64,iVBOR" the header is
                        // "data:image/png;base64". A string without a comma makes IndexOf return
                        // -1 and Substring throw, which the catch turns into 0.
                        string cabecera = cadenaFoto.Substring(0, cadenaFoto.IndexOf(','));
                        string base64String = cadenaFoto.Substring(cadenaFoto.IndexOf(',') + 1);
                        t_imagen_maestro.cabezera_foto = cabecera;
                        t_imagen_maestro.foto = Convert.FromBase64String(base64String);
                        t_imagen_maestro.fecha_registro = DateTime.Now;
                        baseDatosDataContext.tb_imagen_maestro.InsertOnSubmit(t_imagen_maestro);
                        baseDatosDataContext.SubmitChanges();
                        result = 1;
                    }
                    else
                    {
                        // Loads the tracked row so that changing its properties and calling
                        // SubmitChanges writes an update.
                        tb_imagen_maestro imagen = (from p in baseDatosDataContext.tb_imagen_maestro
                                                    where p.idimagen_maestro.Equals(t_imagen_maestro.idimagen_maestro)
                                                    select p).First();
                        string cabecera = cadenaFoto.Substring(0, cadenaFoto.IndexOf(','));
                        string base64String = cadenaFoto.Substring(cadenaFoto.IndexOf(',') + 1);
                        imagen.cabezera_foto = cabecera;
                        imagen.foto = Convert.FromBase64String(base64String);
                        imagen.fecha_registro = DateTime.Now;
                        baseDatosDataContext.SubmitChanges();
                        result = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Returns the image with the given id as a JSON array, with the bytes converted to base64
        /// under the name foto_1.
        /// </summary>
        public JsonResult ConsultarImagenes(int idImagen)
        {
            BaseDatosDataContext baseDatosDataContext = new BaseDatosDataContext();
            // When no row matches, the result is an empty array; its projection names the field
            // foto instead of foto_1, but no row is ever produced.
            if ((from p in baseDatosDataContext.tb_imagen_maestro
                 where p.idimagen_maestro.Equals(idImagen)
                 select p).Count() == 0)
            {
                IQueryable<tb_imagen_maestro> consultaVacia = (from p in baseDatosDataContext.tb_imagen_maestro
                                                          where p.idimagen_maestro.Equals(idImagen)
                                                          select p);
                var rslt = from p in consultaVacia
                           select new
                           {
                               idimagen_maestro = p.idimagen_maestro,
                               cabezera_foto = p.cabezera_foto,
                               foto = p.foto
                           };
                return Json(rslt, JsonRequestBehavior.AllowGet);
            }
            IQueryable<tb_imagen_maestro> consulta = from p in baseDatosDataContext.tb_imagen_maestro
                                                      where p.idimagen_maestro.Equals(idImagen)
                                                      select p;
            var rslt2 = from p in consulta
                        select new
                        {
                            idimagen_maestro = p.idimagen_maestro,
                            cabezera_foto = p.cabezera_foto,
                            foto_1 = Convert.ToBase64String(p.foto.ToArray())
                        };
            return Json(rslt2, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns how many users match the email and hashed password, or 0 if an exception occurs.
        /// </summary>
        public int ValidarUsuario(string usuario, string contra)
        {
            int result = 0;
            try
            {
                using (BaseDatosDataContext baseDatosDataContext = new BaseDatosDataContext())
                {
                    SHA256Managed sha256 = new SHA256Managed();
                    // The password is hashed from its bytes in the system default encoding.
                    // guardarUsuarios hashes the same way, and logins only match while both use
                    // the same encoding.
                    byte[] bytes = Encoding.Default.GetBytes(contra);
                    byte[] value = sha256.ComputeHash(bytes);
                    // BitConverter gives uppercase hex pairs joined by dashes, such as "AB-CD",
                    // and removing the dashes yields "ABCD". This is the form that guardarUsuarios
                    // stores.
                    string contraCifrada = BitConverter.ToString(value).Replace("-", "");
                    result = (from p in baseDatosDataContext.t_usuario
                              where p.email == usuario && p.contraseña == contraCifrada
                              select p).Count();
                    // Session values are set only when exactly one user matches; a count of 2 or
                    // more is returned without setting them.
                    if (result == 1)
                    {
                        Session["idusuario"] = (from p in baseDatosDataContext.t_usuario
                                                where p.email == usuario && p.contraseña == contraCifrada
                                                select p).First().idusuario;
                        Session["email"] = (from p in baseDatosDataContext.t_usuario
                                            where p.email == usuario && p.contraseña == contraCifrada
                                            select p).First().email;
                    }
                }
            }
            catch (Exception ex)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Registers a user and returns 1 when inserted, 2 when exactly one user already has that
        /// email, and 0 on an exception.
        /// </summary>
        public int guardarUsuarios(t_usuario datoUsu)
        {
            BaseDatosDataContext baseDatosDataContext = new BaseDatosDataContext();
            int result = 0;
            try
            {
                // Any count other than exactly one, including zero, goes on to insert the new
                // user.
                if ((from p in baseDatosDataContext.t_usuario
                     where p.email == datoUsu.email
                     select p).Count() != 1)
                {
                    SHA256Managed sha256 = new SHA256Managed();
                    byte[] bytes = Encoding.Default.GetBytes(datoUsu.contraseña);
                    byte[] value = sha256.ComputeHash(bytes);
                    // The plain password on the object is replaced by its hex SHA-256 hash before
                    // insertion, matching what ValidarUsuario compares against.
                    datoUsu.contraseña = BitConverter.ToString(value).Replace("-", "");
                    // New users are saved with HABILITADO set to 1 and the current time as
                    // registration date.
                    datoUsu.HABILITADO = 1;
                    datoUsu.fecha_registro = DateTime.Now;
                    baseDatosDataContext.t_usuario.InsertOnSubmit(datoUsu);
                    baseDatosDataContext.SubmitChanges();
                    result = 1;
                }
                else
                {
                    result = 2;
                }
            }
            catch (Exception ex)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Sends a fixed contact message to the given address and returns 1 on success or 0 on any
        /// failure, including an invalid address.
        /// </summary>
        public int Enviar_Email_Recuperacion(string correo)
        {
            int result = 0;
            SmtpClient smtpClient = new SmtpClient();
            try
            {
                MailMessage mailMessage = new MailMessage();
                mailMessage.From = new MailAddress("notificaciones@empresa.example");
                mailMessage.To.Add(correo);
                mailMessage.Subject = "Recuperacion de Contraseña";
                mailMessage.Body = "Comunicarse: Con el Desarrollador Pagina Web\nCelular: 900000000 \nDireccion: Calle Ejemplo 123 - Ciudad \nTodos los Derechos Reservado 2020 \nhttps://www.google.com";
                smtpClient.Host = "smtp.gmail.com";
                smtpClient.Port = 587;
                smtpClient.Credentials = new NetworkCredential("notificaciones@empresa.example", "<SMTP_PASSWORD>");
                smtpClient.EnableSsl = true;
                // Set before Send; if Send throws, the catch sets it back to 0, so 1 is only
                // returned when the send completed.
                result = 1;
                smtpClient.Send(mailMessage);
            }
            catch (Exception ex)
            {
                result = 0;
            }
            finally
            {
                // Disposed in finally so the client is released on both success and failure.
                smtpClient.Dispose();
            }
            return result;
        }




    }
}
