/*
 * Supplies a scheme value and a parameter value, each through a synchronous and an asynchronous
 * method.
 */
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Dalrazo.Redes.Servicios
{
	public interface IProveedorDeAutorizacionSpyApi
	{
		string DameValorDeEsquema();

		string DameValorDeParametro();


		Task<string> DameValorDeEsquemaAsync();

		Task<string> DameValorDeParametroAsync();
	}
}
