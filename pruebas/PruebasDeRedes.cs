/*
 * Checks how ConfiguraRedes turns the choices in a ProveedorDeOpcionesDeInyeccion into
 * registrations. It covers the service's type and its per-scope sharing, the HttpClient's base
 * address, and the lifetimes given to or inherited by the client and authorization providers. It
 * also checks that Quita leaves neither the service nor the client registered. DameServicios
 * prepares the JSON and client options first and is also used by PruebasDeEnvio.
 */
using Dalrazo.Inyecciones.Configuraciones;
using Dalrazo.Redes.Configuraciones;
using Dalrazo.Redes.Servicios;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Dalrazo.Pruebas
{
	/// <summary>
	/// Proveedor de autorización del llamante, con valores fijos.
	/// </summary>
	public class AutorizacionDePrueba : IProveedorDeAutorizacionSpyApi
	{
		public string DameValorDeEsquema() => "Bearer";
		/// <summary>
		/// The synchronous and asynchronous parameters differ, so the expected Authorization shows
		/// which path a send took.
		/// </summary>
		public string DameValorDeParametro() => "secreto";
		public Task<string> DameValorDeEsquemaAsync() => Task.FromResult("Bearer");
		public Task<string> DameValorDeParametroAsync() => Task.FromResult("secreto-asincrono");
	}

	public class PruebasDeRedes
	{
		/// <summary>
		/// Hace lo que hace un anfitrión: registra las opciones de JSON y del cliente, y después las de redes.
		/// </summary>
		internal static ServiceCollection DameServicios(ProveedorDeOpcionesDeInyeccion p_proveedor, string p_rutaBase)
		{
			ServiceCollection v_servicios = new ServiceCollection();
			v_servicios.AddSingleton(new JsonSerializerOptions(JsonSerializerDefaults.Web));
			v_servicios.Configure<OpcionesDeClienteHttp>(p_opciones => p_opciones.RutaBase = p_rutaBase);
			v_servicios.ConfiguraRedes(p_proveedor);
			return v_servicios;
		}

		[Fact]
		public void UsaPeticionesWebDaUnServicioPorAmbitoYElClienteConLaRutaBase()
		{
			// No request is sent here, so the address only has to parse; the empty base is
			// expected to leave BaseAddress null.
			foreach (string v_rutaBase in new[] { "http://127.0.0.1:9/base/", "" })
			{
				ProveedorDeOpcionesDeInyeccion v_proveedor = new ProveedorDeOpcionesDeInyeccion();
				v_proveedor.Redes().UsaPeticionesWeb<ServicioDePeticionesWeb>(p_opciones => p_opciones.UsaProveedorDeCliente<ProveedorDeClienteHttp>());

				// Two scopes from a scope-validating provider show that the service is shared
				// within one scope and distinct across scopes.
				using (ServiceProvider v_resolutor = DameServicios(v_proveedor, v_rutaBase).BuildServiceProvider(true))
				using (IServiceScope v_ambito = v_resolutor.CreateScope())
				using (IServiceScope v_otroAmbito = v_resolutor.CreateScope())
				{
					IServicioDePeticionesWeb v_servicio = v_ambito.ServiceProvider.GetRequiredService<IServicioDePeticionesWeb>();
					Assert.IsType<ServicioDePeticionesWeb>(v_servicio);
					Assert.Same(v_servicio, v_ambito.ServiceProvider.GetRequiredService<IServicioDePeticionesWeb>());
					Assert.NotSame(v_servicio, v_otroAmbito.ServiceProvider.GetRequiredService<IServicioDePeticionesWeb>());

					HttpClient v_cliente = v_ambito.ServiceProvider.GetRequiredService<HttpClient>();
					Assert.Equal(v_rutaBase == "" ? null : new Uri(v_rutaBase), v_cliente.BaseAddress);
				}
			}
		}

		[Fact]
		public void UsaPeticionesSpyApiRegistraLosProveedoresConElCicloDeVidaPedido()
		{
			ProveedorDeOpcionesDeInyeccion v_proveedor = new ProveedorDeOpcionesDeInyeccion();
			v_proveedor.Redes().UsaPeticionesSpyApi<ServicioDePeticionesWeb>(p_opciones => p_opciones
				.UsaProveedorDeCliente(p_resolutor => new ProveedorDeClienteHttp(p_resolutor.GetRequiredService<IOptions<OpcionesDeClienteHttp>>()), ServiceLifetime.Singleton)
				.UsaProveedorDeAutorizacion<AutorizacionDePrueba>(null));
			ServiceCollection v_servicios = DameServicios(v_proveedor, "");

			// Single also proves that each contract is registered exactly once.
			Assert.Equal(ServiceLifetime.Scoped, v_servicios.Single(p_registro => p_registro.ServiceType == typeof(IServicioDePeticionesWeb)).Lifetime);
			Assert.Equal(ServiceLifetime.Singleton, v_servicios.Single(p_registro => p_registro.ServiceType == typeof(IProveedorDeClienteHttp)).Lifetime);
			Assert.Equal(ServiceLifetime.Scoped, v_servicios.Single(p_registro => p_registro.ServiceType == typeof(IProveedorDeAutorizacionSpyApi)).Lifetime);
			// Resolving inside a validated scope shows that the singleton client provider does not
			// depend on a scoped service.
			using (ServiceProvider v_resolutor = v_servicios.BuildServiceProvider(true))
			using (IServiceScope v_ambito = v_resolutor.CreateScope())
			{
				Assert.IsType<ProveedorDeClienteHttp>(v_ambito.ServiceProvider.GetRequiredService<IProveedorDeClienteHttp>());
				Assert.IsType<AutorizacionDePrueba>(v_ambito.ServiceProvider.GetRequiredService<IProveedorDeAutorizacionSpyApi>());
				Assert.IsType<ServicioDePeticionesWeb>(v_ambito.ServiceProvider.GetRequiredService<IServicioDePeticionesWeb>());
			}
		}

		[Fact]
		public void TrasQuitaNoRegistraElServicio()
		{
			ProveedorDeOpcionesDeInyeccion v_proveedor = new ProveedorDeOpcionesDeInyeccion();
			v_proveedor.Redes().UsaPeticionesWeb<ServicioDePeticionesWeb>(p_opciones => p_opciones.UsaProveedorDeCliente<ProveedorDeClienteHttp>());
			v_proveedor.Redes().Quita();

			// The collection still holds the JSON and client options from DameServicios, so only
			// the service and HttpClient types are checked for absence.
			Assert.DoesNotContain(DameServicios(v_proveedor, ""), p_registro => p_registro.ServiceType == typeof(IServicioDePeticionesWeb) || p_registro.ServiceType == typeof(HttpClient));
		}
	}
}
