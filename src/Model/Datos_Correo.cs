using System;

namespace Model
{
    /// <summary>
    /// Campos del formulario de registro de pago que los Enviar_Email ponen en el correo.
    /// </summary>
    public class Datos_Correo
    {
        public string nombre_cliente { get; set; }
        public string correo { get; set; }
        public string dni { get; set; }
        public string nro_operacion { get; set; }
        public string tipo_servicio { get; set; }
        public string distrito { get; set; }
    }
}
