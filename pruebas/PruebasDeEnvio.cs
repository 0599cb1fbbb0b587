/*
 * Runs the echo API once for the whole test class on a free loopback port and checks each send
 * overload of the web request service against what the echo reports back. ApiDeEcoArrancada starts
 * the server, then builds a scope-validating provider pointed at its address. Each test instance
 * opens its own scope, resolves the service and the authorization provider from it, and disposes
 * the scope afterwards. Every check deserializes the echo and compares method, path, body,
 * Content-Type and Authorization.
 */
using Dalrazo.Inyecciones.Configuraciones;
using Dalrazo.Redes.Servicios;
using Dalrazo.Stubs;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Dalrazo.Pruebas
{
	/// <summary>
	/// Lo que la API de eco devuelve de cada petición.
	/// </summary>
	public class Eco
	{
		/// <summary>
		/// These names match the echo's camelCase fields through the case-insensitive Web defaults
		/// that Lee uses.
		/// </summary>
		public string Metodo { get; set; }
		public string Ruta { get; set; }
		public string Autorizacion { get; set; }
		public string TipoDeContenido { get; set; }
		public string Cuerpo { get; set; }
	}

	/// <summary>
	/// Arranca la API de eco en un puerto libre de 127.0.0.1 y registra el servicio como lo hace ConfiguraRedes.
	/// </summary>
	public class ApiDeEcoArrancada : IAsyncLifetime
	{
		private WebApplication aplicacion;
		public ServiceProvider Resolutor { get; private set; }

		public async Task InitializeAsync()
		{
			// Port 0 lets the operating system pick a free port.
			this.aplicacion = ApiDeEco.Crea(new[] { "--urls", "http://127.0.0.1:0" });
			await this.aplicacion.StartAsync();
			ProveedorDeOpcionesDeInyeccion v_proveedor = new ProveedorDeOpcionesDeInyeccion();
			v_proveedor.Redes().UsaPeticionesSpyApi<ServicioDePeticionesWeb>(p_opciones => p_opciones
				.UsaProveedorDeCliente<ProveedorDeClienteHttp>()
				.UsaProveedorDeAutorizacion<AutorizacionDePrueba>());
			// Urls is read after StartAsync so that it holds the port actually bound, and Single
			// expects exactly one address. Passing true validates scopes, so the scoped service
			// must be resolved through CreateScope.
			this.Resolutor = PruebasDeRedes.DameServicios(v_proveedor, this.aplicacion.Urls.Single()).BuildServiceProvider(true);
		}

		public async Task DisposeAsync()
		{
			await this.Resolutor.DisposeAsync();
			await this.aplicacion.DisposeAsync();
		}
	}

	public class PruebasDeEnvio : IClassFixture<ApiDeEcoArrancada>, IDisposable
	{
		private readonly IServiceScope ambito;
		private readonly IServicioDePeticionesWeb servicio;
		private readonly IProveedorDeAutorizacionSpyApi autorizacion;
		/// <summary>
		/// Carries both a Content-Type and an Authorization header, so the tests can see where each
		/// one ends up and which later step overrides it.
		/// </summary>
		private readonly Dictionary<string, string> cabeceras = new Dictionary<string, string> { ["Content-Type"] = "text/csv", ["Authorization"] = "Basic abc" };
		/// <summary>
		/// Its PascalCase property is expected in the body as nombreDeCampo, matching the
		/// Web-default JsonSerializerOptions that DameServicios registers.
		/// </summary>
		private static readonly object objeto = new { NombreDeCampo = 1 };

		public PruebasDeEnvio(ApiDeEcoArrancada p_api)
		{
			this.ambito = p_api.Resolutor.CreateScope();
			this.servicio = this.ambito.ServiceProvider.GetRequiredService<IServicioDePeticionesWeb>();
			this.autorizacion = this.ambito.ServiceProvider.GetRequiredService<IProveedorDeAutorizacionSpyApi>();
		}

		public void Dispose()
		{
			this.ambito.Dispose();
		}

		private static Eco Lee(string p_respuesta)
		{
			return JsonSerializer.Deserialize<Eco>(p_respuesta, new JsonSerializerOptions(JsonSerializerDefaults.Web));
		}

		/// <summary>
		/// Authorization defaults to empty rather than null because the echo writes the header with
		/// ToString, which yields an empty string when the header is absent; a missing Content-Type
		/// comes back as null.
		/// </summary>
		private static void Comprueba(Eco p_eco, string p_metodo, string p_ruta, string p_cuerpo, string p_tipoDeContenido, string p_autorizacion = "")
		{
			Assert.Equal(p_metodo, p_eco.Metodo);
			Assert.Equal(p_ruta, p_eco.Ruta);
			Assert.Equal(p_cuerpo, p_eco.Cuerpo);
			Assert.Equal(p_tipoDeContenido, p_eco.TipoDeContenido);
			Assert.Equal(p_autorizacion, p_eco.Autorizacion);
		}

		[Fact]
		public void EnviaMandaElCuerpoYRepartaLasCabeceras()
		{
			// Without headers, a string body is expected as UTF-8 text/plain and a byte body with
			// no Content-Type at all. A null body on GET is echoed as an empty string.
			Comprueba(Lee(this.servicio.Envia(HttpMethod.Put, "texto", "hola", this.cabeceras)), "PUT", "/texto", "hola", "text/csv", "Basic abc");
			Comprueba(this.servicio.Envia<Eco>(HttpMethod.Post, "texto", "hola"), "POST", "/texto", "hola", "text/plain; charset=utf-8");
			Comprueba(Lee(this.servicio.Envia(HttpMethod.Post, "bytes", Encoding.UTF8.GetBytes("datos"))), "POST", "/bytes", "datos", null);
			Comprueba(this.servicio.Envia<Eco>(HttpMethod.Post, "bytes", Encoding.UTF8.GetBytes("datos"), this.cabeceras), "POST", "/bytes", "datos", "text/csv", "Basic abc");
			Comprueba(Lee(this.servicio.Envia(HttpMethod.Post, "objeto", objeto)), "POST", "/objeto", "{\"nombreDeCampo\":1}", "text/plain; charset=utf-8");
			Comprueba(this.servicio.Envia<Eco>(HttpMethod.Post, "objeto", objeto), "POST", "/objeto", "{\"nombreDeCampo\":1}", "text/plain; charset=utf-8");
			Comprueba(this.servicio.Envia<Eco>(HttpMethod.Get, "nada", (string)null, this.cabeceras), "GET", "/nada", "", null, "Basic abc");

			// The path reaches the echo's /estado/{codigo:int} route, which answers 404, and the
			// failure is expected as an HttpRequestException that carries the reason phrase.
			HttpRequestException v_error = Assert.Throws<HttpRequestException>(() => this.servicio.Envia(HttpMethod.Get, "estado/404", (string)null));
			Assert.Equal("Not Found", v_error.Message);
		}

		[Fact]
		public async Task EnviaAsyncMandaElCuerpoYRepartaLasCabeceras()
		{
			// These are the same cases as the synchronous test, sent through the awaited
			// overloads.
			Comprueba(Lee(await this.servicio.EnviaAsync(HttpMethod.Put, "texto", "hola", this.cabeceras)), "PUT", "/texto", "hola", "text/csv", "Basic abc");
			Comprueba(await this.servicio.EnviaAsync<Eco>(HttpMethod.Post, "texto", "hola"), "POST", "/texto", "hola", "text/plain; charset=utf-8");
			Comprueba(Lee(await this.servicio.EnviaAsync(HttpMethod.Post, "bytes", Encoding.UTF8.GetBytes("datos"))), "POST", "/bytes", "datos", null);
			Comprueba(await this.servicio.EnviaAsync<Eco>(HttpMethod.Post, "bytes", Encoding.UTF8.GetBytes("datos"), this.cabeceras), "POST", "/bytes", "datos", "text/csv", "Basic abc");
			Comprueba(Lee(await this.servicio.EnviaAsync(HttpMethod.Post, "objeto", objeto)), "POST", "/objeto", "{\"nombreDeCampo\":1}", "text/plain; charset=utf-8");
			Comprueba(await this.servicio.EnviaAsync<Eco>(HttpMethod.Post, "objeto", objeto), "POST", "/objeto", "{\"nombreDeCampo\":1}", "text/plain; charset=utf-8");
			Comprueba(await this.servicio.EnviaAsync<Eco>(HttpMethod.Get, "nada", (string)null, this.cabeceras), "GET", "/nada", "", null, "Basic abc");

			HttpRequestException v_error = await Assert.ThrowsAsync<HttpRequestException>(() => this.servicio.EnviaAsync(HttpMethod.Get, "estado/404", (string)null));
			Assert.Equal("Not Found", v_error.Message);
		}

		[Fact]
		public async Task EnvioSpyApiJsonPoneElTipoJsonJuntoALasCabecerasDelLlamante()
		{
			Dictionary<string, string> v_cabeceras = new Dictionary<string, string> { ["Authorization"] = "Basic abc" };
			// The caller passes only Authorization; the JSON variants are expected to supply
			// application/json themselves and to keep the caller's Authorization.
			Comprueba(Lee(this.servicio.EnvioSpyApiJson(HttpMethod.Post, "json", "{}", v_cabeceras)), "POST", "/json", "{}", "application/json", "Basic abc");
			Comprueba(this.servicio.EnvioSpyApiJson<Eco>(HttpMethod.Post, "json", objeto), "POST", "/json", "{\"nombreDeCampo\":1}", "application/json");
			Comprueba(Lee(await this.servicio.EnvioSpyApiJsonAsync(HttpMethod.Post, "json", objeto, v_cabeceras)), "POST", "/json", "{\"nombreDeCampo\":1}", "application/json", "Basic abc");
			Comprueba(await this.servicio.EnvioSpyApiJsonAsync<Eco>(HttpMethod.Post, "json", "{}"), "POST", "/json", "{}", "application/json");
		}

		[Fact]
		public async Task EnvioSpyApiAutorizadoPoneLaAutorizacionDelProveedor()
		{
			// The provider's Bearer value replaces the caller's Basic Authorization, while the
			// caller's text/csv stays on plain sends. Synchronous calls are expected to use
			// DameValorDeParametro and asynchronous ones its async form, whose values differ.
			Comprueba(Lee(this.servicio.EnvioSpyApiAutorizado(this.autorizacion, HttpMethod.Post, "a", "hola", this.cabeceras)), "POST", "/a", "hola", "text/csv", "Bearer secreto");
			Comprueba(await this.servicio.EnvioSpyApiAutorizadoAsync<Eco>(this.autorizacion, HttpMethod.Post, "a", objeto, this.cabeceras), "POST", "/a", "{\"nombreDeCampo\":1}", "text/csv", "Bearer secreto-asincrono");
			// Even with the caller's text/csv in the headers, the authorized JSON send is expected
			// to carry application/json.
			Comprueba(this.servicio.EnvioSpyApiJsonAutorizado<Eco>(this.autorizacion, HttpMethod.Post, "a", objeto, this.cabeceras), "POST", "/a", "{\"nombreDeCampo\":1}", "application/json", "Bearer secreto");
			Comprueba(Lee(await this.servicio.EnvioSpyApiJsonAutorizadoAsync(this.autorizacion, HttpMethod.Post, "a", "{}")), "POST", "/a", "{}", "application/json", "Bearer secreto-asincrono");
		}
	}
}
