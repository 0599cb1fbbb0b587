using System;
using Dalrazo.Redes.Servicios;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Dalrazo.Redes.Servicios
{
    /// <summary>
    /// Implementación del interface <see cref="IServicioDePeticionesWeb"/> para envíos síncronos y ASÍNCRONOS.
    /// </summary>
    public class ServicioDePeticionesWeb : IServicioDePeticionesWeb
    {
        private readonly IProveedorDeClienteHttp proveedor;
        private readonly JsonSerializerOptions opciones;

        /// <summary>
        /// Constructor del servicio de peticiones web.
        /// </summary>
        /// <param name="p_proveedor">Propietario de la instancia de tipo <see cref="HttpClient"/>.</param>
        /// <param name="p_opciones">Opciones para la serialización y deserialización del cuerpo de las respuestas y peticiones.</param>
        public ServicioDePeticionesWeb(IProveedorDeClienteHttp p_proveedor, JsonSerializerOptions p_opciones)
        {
            this.proveedor = p_proveedor;
            this.opciones = p_opciones;
        }

        #region Síncrono
        #region Convencional
        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como cadena.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public string Envia(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return Envia(p_metodo, p_uri, p_cuerpo == null ? null : new StringContent(p_cuerpo), p_cabecera, p_certificado);
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como cadena.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public string Envia(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return Envia(p_metodo, p_uri, p_cuerpo == null ? null : new ByteArrayContent(p_cuerpo), p_cabecera, p_certificado);
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como parámetro.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public R Envia<R>(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return JsonSerializer.Deserialize<R>(Envia(p_metodo, p_uri, p_cuerpo, p_cabecera, p_certificado), this.opciones);
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como parámetro.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public R Envia<R>(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return JsonSerializer.Deserialize<R>(Envia(p_metodo, p_uri, p_cuerpo, p_cabecera, p_certificado), this.opciones);
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como parámetro.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public string Envia(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return Envia(p_metodo, p_uri, p_cuerpo == null ? null : JsonSerializer.Serialize(p_cuerpo, this.opciones), p_cabecera, p_certificado);
        }

        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como parámetro.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public R Envia<R>(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return Envia<R>(p_metodo, p_uri, p_cuerpo == null ? null : JsonSerializer.Serialize(p_cuerpo, this.opciones), p_cabecera, p_certificado);
        }
        #endregion

        #region Asíncrono
        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como cadena.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public async Task<string> EnviaAsync(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return await EnviaAsync(p_metodo, p_uri, p_cuerpo == null ? null : new StringContent(p_cuerpo), p_cabecera, p_certificado);
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como cadena.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public async Task<string> EnviaAsync(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return await EnviaAsync(p_metodo, p_uri, p_cuerpo == null ? null : new ByteArrayContent(p_cuerpo), p_cabecera, p_certificado);
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como parámetro.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public async Task<R> EnviaAsync<R>(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return JsonSerializer.Deserialize<R>(await EnviaAsync(p_metodo, p_uri, p_cuerpo, p_cabecera, p_certificado), this.opciones);
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como parámetro.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public async Task<R> EnviaAsync<R>(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return JsonSerializer.Deserialize<R>(await EnviaAsync(p_metodo, p_uri, p_cuerpo, p_cabecera, p_certificado), this.opciones);
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como parámetro.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        public async Task<string> EnviaAsync(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return await EnviaAsync(p_metodo, p_uri, p_cuerpo == null ? null : JsonSerializer.Serialize(p_cuerpo, this.opciones), p_cabecera, p_certificado);
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como parámetro.
        /// </summary>
        /// <typeparam name="R">Tipo de la instancia esperada.</typeparam>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La instancia con la respuesta HTTP.</returns>
        public async Task<R> EnviaAsync<R>(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            return await EnviaAsync<R>(p_metodo, p_uri, p_cuerpo == null ? null : JsonSerializer.Serialize(p_cuerpo, this.opciones), p_cabecera, p_certificado);
        }
        #endregion
        #endregion

        #region Métodos auxiliares
        /// <summary>
        /// Método para realizar una petición web en sincronía, esperando la respuesta como cadena.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        private string Envia(HttpMethod p_metodo, string p_uri, HttpContent p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            string v_respuesta = null;
            
            using (HttpClient v_http = this.proveedor.DameCliente(p_certificado))
            {
                v_http.DefaultRequestHeaders.Clear();
                HttpRequestMessage v_mensaje = new HttpRequestMessage();
                v_mensaje.Method = p_metodo;
                v_mensaje.RequestUri = new Uri(p_uri, UriKind.RelativeOrAbsolute);
                if (p_cuerpo != null)
                {
                    v_mensaje.Content = p_cuerpo;
                }
                
                if (p_cabecera != null)
                {
                    if(p_cuerpo != null)
                    {
                        v_mensaje.Content.Headers.Clear();
                    }
                    v_mensaje.Headers.Clear();
                    foreach (KeyValuePair<string, string> v_cabecera in p_cabecera)
                    {
                        if (v_cabecera.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Encoding", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Language", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Location", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-MD5", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Range", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Security-Policy", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Security-Policy-Report-Only", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Allow", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Expires", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Last-Modified", StringComparison.OrdinalIgnoreCase))
                        {
                            if (p_cuerpo != null)
                            {
                                v_mensaje.Content.Headers.TryAddWithoutValidation(v_cabecera.Key, v_cabecera.Value);
                            }
                        }
                        else
                        {
                            v_mensaje.Headers.TryAddWithoutValidation(v_cabecera.Key, v_cabecera.Value);
                        }
                    }
                }

                using HttpResponseMessage v_respuestaWeb = v_http.Send(v_mensaje);
                if (!v_respuestaWeb.IsSuccessStatusCode)
                {
                    throw new HttpRequestException(v_respuestaWeb.ReasonPhrase ?? "");
                }
                
                using (Stream v_flujo = v_respuestaWeb.Content.ReadAsStream())
                {
                    using (StreamReader v_reader = new StreamReader(v_flujo, Encoding.UTF8))
                    {
                        v_respuesta = v_reader.ReadToEnd();
                    }
                }
            }
            
            return v_respuesta;
        }

        /// <summary>
        /// Método para realizar una petición web asíncrona, esperando la respuesta como cadena.
        /// </summary>
        /// <param name="p_metodo">Verbo o método para la petición.</param>
        /// <param name="p_uri">Cadena con la ruta de la web.</param>
        /// <param name="p_cuerpo">Cuerpo de la petición.</param>
        /// <param name="p_cabeceras">Cabeceras de la petición web.</param>
        /// <param name="p_certificado">Certificado de seguridad.</param>
        /// <returns>La cadena con la respuesta HTTP.</returns>
        private async Task<string> EnviaAsync(HttpMethod p_metodo, string p_uri, HttpContent p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null)
        {
            string v_respuesta = null;

            using (HttpClient v_http = this.proveedor.DameCliente(p_certificado))
            {
                v_http.DefaultRequestHeaders.Clear();
                HttpRequestMessage v_mensaje = new HttpRequestMessage();
                v_mensaje.Method = p_metodo;
                v_mensaje.RequestUri = new Uri(p_uri, UriKind.RelativeOrAbsolute);
                if (p_cuerpo != null)
                {
                    v_mensaje.Content = p_cuerpo;
                }

                if (p_cabecera != null)
                {
                    if(p_cuerpo != null)
                    {
                        v_mensaje.Content.Headers.Clear();
                    }
                    v_mensaje.Headers.Clear();
                    foreach (KeyValuePair<string, string> v_cabecera in p_cabecera)
                    {
                        if (v_cabecera.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Encoding", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Language", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Location", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-MD5", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Range", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Security-Policy", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Content-Security-Policy-Report-Only", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Allow", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Expires", StringComparison.OrdinalIgnoreCase)
                            || v_cabecera.Key.Equals("Last-Modified", StringComparison.OrdinalIgnoreCase))
                        {
                            if (p_cuerpo != null)
                            {
                                v_mensaje.Content.Headers.Add(v_cabecera.Key, v_cabecera.Value);
                            }
                        }
                        else
                        {
                            v_mensaje.Headers.Add(v_cabecera.Key, v_cabecera.Value);
                        }
                    }
                }
                
                using HttpResponseMessage v_respuestaWeb = await v_http.SendAsync(v_mensaje);
                if (!v_respuestaWeb.IsSuccessStatusCode)
                {
                    throw new HttpRequestException(v_respuestaWeb.ReasonPhrase ?? "");
                }
                
                using (Stream v_flujo = v_respuestaWeb.Content.ReadAsStream())
                {
                    using (StreamReader v_reader = new StreamReader(v_flujo, Encoding.UTF8))
                    {
                        v_respuesta = v_reader.ReadToEnd();
                    }
                }
            }
            
            return v_respuesta;
        }
        #endregion
    }
}
