using System.Net.Http;
using Dalrazo.Redes.Servicios;
using System.Security.Cryptography.X509Certificates;
using Dalrazo.Redes.Configuraciones;
using Microsoft.Extensions.Options;

namespace Dalrazo.Redes.Servicios
{
    /// <summary>
    /// <see langword="class"/>que implementa el proveedor de instancias de <see cref="HttpClient"/>.
    /// </summary>
    public class ProveedorDeClienteHttp : IProveedorDeClienteHttp
    {
        private readonly System.Uri rutaBase;

        /// <summary>
        /// Constructor del proveedor.
        /// </summary>
        /// <param name="p_opciones">Contiene las opciones de configuración.</param>
        public ProveedorDeClienteHttp(IOptions<OpcionesDeClienteHttp> p_opciones)
        {
            rutaBase = string.IsNullOrEmpty(p_opciones.Value.RutaBase) ? null : new System.Uri(p_opciones.Value.RutaBase);
        }

        /// <summary>
        /// Implementación del método que devuelve instancias de tipo <see cref="HttpClient"/>.
        /// </summary>
        /// <param name="p_certificado">Opcional para envío de certificado.</param>
        /// <returns></returns>
        public HttpClient DameCliente(X509Certificate2 p_certificado = null)
        {
            if (p_certificado != null)
            {
                HttpClientHandler v_manejador = new HttpClientHandler();
                v_manejador.ClientCertificates.Add(p_certificado);
                v_manejador.ClientCertificateOptions = ClientCertificateOption.Manual;
                return new HttpClient(v_manejador, true) {BaseAddress = this.rutaBase };
            }
            else
            {
                return new HttpClient() { BaseAddress = this.rutaBase };
            }
        }
    }
}
