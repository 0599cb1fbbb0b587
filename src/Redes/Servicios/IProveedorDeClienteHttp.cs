/*
 * Returns an HttpClient; the certificate is optional and null by default.
 */
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

namespace Dalrazo.Redes.Servicios
{
	public interface IProveedorDeClienteHttp
	{
		HttpClient DameCliente(X509Certificate2 p_certificado = null);
	}
}
