using System.Threading.Tasks;

namespace Dalrazo.Redes.Servicios
{
    /// <summary>
    /// Métodos paraampliar el propietario <see cref="IProveedorDeAutorizacionSpyApi"/>.
    /// </summary>
    public static class IProveedorDeAutorizacionSpyApiExtensiones
    {
        /// <summary>
        /// Método síncrono para solicitar el valor de la cabecera de autorización.
        /// </summary>
        /// <param name="p_proveedor">Propietario de la extensión.</param>
        /// <returns>Cadena con el valor de la cabecera.</returns>
        public static string DameValorDeCabecera(this IProveedorDeAutorizacionSpyApi p_proveedor)
        {
            return p_proveedor.DameValorDeEsquema() + " " + p_proveedor.DameValorDeParametro();
        }

        /// <summary>
        /// Método asíncrono para solicitar el valor de la cabecera de autorización.
        /// </summary>
        /// <param name="p_proveedor">Propietario de la extensión.</param>
        /// <returns>Tarea que devuelve la cadena con el valor de la cabecera.</returns>
        public static async Task<string> DameValorDeCabeceraAsync(this IProveedorDeAutorizacionSpyApi p_proveedor)
        {
            return (await p_proveedor.DameValorDeEsquemaAsync()) + " " + (await p_proveedor.DameValorDeParametroAsync());
        }
    }
}
