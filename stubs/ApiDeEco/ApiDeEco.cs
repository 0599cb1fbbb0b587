/*
 * Stand-in for the remote API that the web request service calls, which cannot be had here. It
 * answers every request with JSON holding the request's method, path, Authorization header,
 * Content-Type and body as text; /estado/{codigo} answers that status code instead.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System.IO;

namespace Dalrazo.Stubs
{
	public static class ApiDeEco
	{
		/// <summary>
		/// Crea la aplicación con sus rutas; quien la llama elige la dirección y la arranca.
		/// </summary>
		public static WebApplication Crea(string[] p_argumentos)
		{
			WebApplication v_aplicacion = WebApplication.CreateBuilder(p_argumentos).Build();
			v_aplicacion.Map("/estado/{codigo:int}", (int codigo) => Results.StatusCode(codigo));
			v_aplicacion.Map("/{**ruta}", async (HttpRequest p_peticion) =>
			{
				string v_cuerpo;
				using (StreamReader v_lector = new StreamReader(p_peticion.Body))
				{
					v_cuerpo = await v_lector.ReadToEndAsync();
				}
				return Results.Json(new
				{
					metodo = p_peticion.Method,
					ruta = p_peticion.Path.Value,
					autorizacion = p_peticion.Headers.Authorization.ToString(),
					tipoDeContenido = p_peticion.ContentType,
					cuerpo = v_cuerpo
				});
			});
			return v_aplicacion;
		}
	}
}
