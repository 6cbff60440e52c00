using System;

namespace Model
{
    /// <summary>
    /// Las dos imagenes de la pagina principal: data URL o ruta de la imagen por defecto.
    /// </summary>
    public class Recuperar_Imagen
    {
        public string imagen_1 { get; set; }
        public string imagen_2 { get; set; }
    }
}
