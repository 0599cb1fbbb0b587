using System;
using Dalrazo.Redes.Servicios;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Dalrazo.Redes.Servicios
{
    /// <summary>
    /// Métodos para ampliar el propietario <see cref="IServicioDePeticionesWeb"/>.
    /// </summary>
    public static class IServicioDePeticionesWebExtensiones
    {
        /// <summary>
        /// Método auxiliar para crear una cabecera de tipo JSON.
        /// </summary>
        /// <param name="cabeceras">Cabeceras adicionales a la cabecera de tipo JSON.</param>
        /// <returns>Cabeceras con la cabecera de tipo JSON y las adicionales especificadas.</returns>
        private static IDictionary<string, string> CabeceraJson(IDictionary<string, string> p_cabeceras)
        {
            Dictionary<string, string> v_cabeceras = p_cabeceras == null ? new Dictionary<string, string>() : new Dictionary<string, string>(p_cabeceras);
            v_cabeceras["Content-Type"] = "application/json";
            return v_cabeceras;
        }

        /// <summary>
        /// Método para crear una cabecera de tipo autorización.
        /// </summary>
        /// <param name="cabeceras">Cabeceras adicionales a la cabecera de tipo autorización.</param>
        /// <returns>Cabeceras con la cabecera de tipo autorización y las adicionales especificadas.</returns>
        private static IDictionary<string, string> CabeceraAutorizacion(this IProveedorDeAutorizacionSpyApi p_proveedor, IDictionary<string, string> p_cabeceras)
        {
            Dictionary<string, string> v_cabeceras = p_cabeceras == null ? new Dictionary<string, string>() : new Dictionary<string, string>(p_cabeceras);
            v_cabeceras["Authorization"] = p_proveedor.DameValorDeCabecera();
            return v_cabeceras;
        }

        /// <summary>
        /// Método para crear una cabecera de tipo autorización.
        /// </summary>
        /// <param name="cabeceras">Cabeceras adicionales a la cabecera de tipo autorización.</param>
        /// <returns>Cabeceras con la cabecera de tipo autorización y las adicionales especificadas.</returns>
        private static async Task<IDictionary<string, string>> CabeceraAutorizacionAsync(this IProveedorDeAutorizacionSpyApi p_proveedor, IDictionary<string, string> p_cabeceras)
        {
            Dictionary<string, string> v_cabeceras = p_cabeceras == null ? new Dictionary<string, string>() : new Dictionary<string, string>(p_cabeceras);
            v_cabeceras["Authorization"] = await p_proveedor.DameValorDeCabeceraAsync();
            return v_cabeceras;
        }

        #region JSON
        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static string EnvioSpyApiJson(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static R EnvioSpyApiJson<R>(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia<R>(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static string EnvioSpyApiJson(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static R EnvioSpyApiJson<R>(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia<R>(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static async Task<string> EnvioSpyApiJsonAsync(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static async Task<R> EnvioSpyApiJsonAsync<R>(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync<R>(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static async Task<string> EnvioSpyApiJsonAsync(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static async Task<R> EnvioSpyApiJsonAsync<R>(this IServicioDePeticionesWeb p_servicio, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync<R>(p_metodo, p_uri, p_cuerpo, CabeceraJson(p_cabeceras));
        }
        #endregion

        #region JSON con autorización
        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static string EnvioSpyApiJsonAutorizado(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, CabeceraJson(p_cabeceras)));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static R EnvioSpyApiJsonAutorizado<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia<R>(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, CabeceraJson(p_cabeceras)));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static string EnvioSpyApiJsonAutorizado(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, CabeceraJson(p_cabeceras)));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static R EnvioSpyApiJsonAutorizado<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia<R>(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, CabeceraJson(p_cabeceras)));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static async Task<string> EnvioSpyApiJsonAutorizadoAsync(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, CabeceraJson(p_cabeceras)));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static async Task<R> EnvioSpyApiJsonAutorizadoAsync<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync<R>(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, CabeceraJson(p_cabeceras)));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static async Task<string> EnvioSpyApiJsonAutorizadoAsync(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, CabeceraJson(p_cabeceras)));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static async Task<R> EnvioSpyApiJsonAutorizadoAsync<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync<R>(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, CabeceraJson(p_cabeceras)));
        }
        #endregion

        #region Sin serialización y con autorización
        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static string EnvioSpyApiAutorizado(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static R EnvioSpyApiAutorizado<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia<R>(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static string EnvioSpyApiAutorizado(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static R EnvioSpyApiAutorizado<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return p_servicio.Envia<R>(p_metodo, p_uri, p_cuerpo, CabeceraAutorizacion(p_proveedor, p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static async Task<string> EnvioSpyApiAutorizadoAsync(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static async Task<R> EnvioSpyApiAutorizadoAsync<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync<R>(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public static async Task<string> EnvioSpyApiAutorizadoAsync(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, p_cabeceras));
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como JSON.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_servicio">Propietario de la extensión.</param>
        /// <param name="p_proveedor">Proveedor de las cabeceras de autorización.</param>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public static async Task<R> EnvioSpyApiAutorizadoAsync<R>(this IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_proveedor, HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabeceras = null)
        {
            return await p_servicio.EnviaAsync<R>(p_metodo, p_uri, p_cuerpo, await CabeceraAutorizacionAsync(p_proveedor, p_cabeceras));
        }

        #endregion
    }
}
