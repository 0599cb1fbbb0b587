/*
 * Contract for sending an HTTP request and reading its reply. Every overload takes an HTTP method,
 * a URI, a body as a string, a byte array or an object, optional headers and an optional
 * certificate, both null by default. The non-generic forms return a string and the generic forms
 * return R. The async methods mirror the sync ones one to one.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Dalrazo.Redes.Servicios
{
	public interface IServicioDePeticionesWeb
	{
		// Sync
		string Envia(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		/// <summary>
		/// Same request as the string-body overload, with the body given as raw bytes.
		/// </summary>
		string Envia(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		/// <summary>
		/// Returns the reply as type R instead of a string.
		/// </summary>
		R Envia<R>(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		R Envia<R>(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		/// <summary>
		/// The object overloads accept any body value, so they cover bodies that are neither a
		/// string nor a byte array.
		/// </summary>
		string Envia(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		R Envia<R>(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);


		// Async
		Task<string> EnviaAsync(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		/// <summary>
		/// Byte array body, awaited; the task's result is the reply as a string.
		/// </summary>
		Task<string> EnviaAsync(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		Task<R> EnviaAsync<R>(HttpMethod p_metodo, string p_uri, string p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		Task<R> EnviaAsync<R>(HttpMethod p_metodo, string p_uri, byte[] p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		Task<string> EnviaAsync(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);

		/// <summary>
		/// Object body, awaited, with the reply returned as R.
		/// </summary>
		Task<R> EnviaAsync<R>(HttpMethod p_metodo, string p_uri, object p_cuerpo, IDictionary<string, string> p_cabecera = null, X509Certificate2 p_certificado = null);
	}
}
