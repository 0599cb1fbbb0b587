namespace Dalrazo.Redes.Configuraciones
{
    /// <summary>
    /// Define las opciones de configuración de las instancias del proveedor <see cref="ProveedorDeClienteHttp"/>.
    /// </summary>
    public class OpcionesDeClienteHttp
    {
        /// <summary>
        /// Establece la ruta base para todas las instancias generadas con el proveedor <see cref="ProveedorDeClienteHttp"/>.
        /// </summary>
        public string RutaBase
        {
            get;
            set;
        }
    }
}
