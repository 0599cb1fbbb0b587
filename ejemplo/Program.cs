/*
 * Ejemplo de la biblioteca: elige CORS abierto y el servicio SpyApi, los registra como lo hace un
 * anfitrión y reenvía a la API remota (--remoto) el JSON que recibe en POST /reenvia, con la
 * autorización que dan --esquema y --token.
 */
using Dalrazo.Inyecciones.Configuraciones;
using Dalrazo.Redes.Configuraciones;
using Dalrazo.Redes.Servicios;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

ProveedorDeOpcionesDeInyeccion v_proveedor = new ProveedorDeOpcionesDeInyeccion();
v_proveedor.Cors().Usa();
v_proveedor.Redes().UsaPeticionesSpyApi<ServicioDePeticionesWeb>(p_opciones => p_opciones
	.UsaProveedorDeCliente<ProveedorDeClienteHttp>()
	.UsaProveedorDeAutorizacion<ProveedorDeAutorizacionDeEjemplo>());

WebApplicationBuilder v_constructor = WebApplication.CreateBuilder(args);
v_constructor.Services.AddSingleton(new JsonSerializerOptions(JsonSerializerDefaults.Web));
v_constructor.Services.Configure<OpcionesDeClienteHttp>(p_opciones => p_opciones.RutaBase = v_constructor.Configuration["remoto"]);
v_constructor.Services.ConfiguraCors(v_proveedor);
v_constructor.Services.ConfiguraRedes(v_proveedor);

WebApplication v_aplicacion = v_constructor.Build();
v_aplicacion.UseCors();
v_aplicacion.MapPost("/reenvia", async (HttpRequest p_peticion, IServicioDePeticionesWeb p_servicio, IProveedorDeAutorizacionSpyApi p_autorizacion) =>
{
	string v_cuerpo;
	using (StreamReader v_lector = new StreamReader(p_peticion.Body))
	{
		v_cuerpo = await v_lector.ReadToEndAsync();
	}
	return Results.Content(await p_servicio.EnvioSpyApiJsonAutorizadoAsync(p_autorizacion, HttpMethod.Post, "reenviado", v_cuerpo), "application/json");
});
v_aplicacion.Run();

/// <summary>
/// Da el esquema y el token de la autorización desde la configuración (--esquema, --token).
/// </summary>
public class ProveedorDeAutorizacionDeEjemplo : IProveedorDeAutorizacionSpyApi
{
	private readonly IConfiguration configuracion;

	public ProveedorDeAutorizacionDeEjemplo(IConfiguration p_configuracion)
	{
		this.configuracion = p_configuracion;
	}

	public string DameValorDeEsquema() => this.configuracion["esquema"];
	public string DameValorDeParametro() => this.configuracion["token"];
	public Task<string> DameValorDeEsquemaAsync() => Task.FromResult(DameValorDeEsquema());
	public Task<string> DameValorDeParametroAsync() => Task.FromResult(DameValorDeParametro());
}
