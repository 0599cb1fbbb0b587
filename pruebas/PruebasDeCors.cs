/*
 * Builds a service collection from a ProveedorDeOpcionesDeInyeccion and checks what ConfiguraCors
 * registers: the default CORS policy that Usa produces with and without a caller action, and no
 * registration at all when CORS was never chosen or was removed with Quita.
 */
using Dalrazo.Inyecciones.Configuraciones;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace Dalrazo.Pruebas
{
	public class PruebasDeCors
	{
		private static CorsPolicy DamePoliticaPorDefecto(ProveedorDeOpcionesDeInyeccion p_proveedor)
		{
			ServiceCollection v_servicios = new ServiceCollection();
			// The CORS service resolved below takes a logger factory, so logging must be
			// registered or resolving ICorsService would fail.
			v_servicios.AddLogging();
			v_servicios.ConfiguraCors(p_proveedor);
			using (ServiceProvider v_resolutor = v_servicios.BuildServiceProvider())
			{
				Assert.NotNull(v_resolutor.GetService<ICorsService>());
				CorsOptions v_opciones = v_resolutor.GetRequiredService<IOptions<CorsOptions>>().Value;
				// GetPolicy returns null when no policy carries the default name, and the callers'
				// assertions would then fail with a null reference.
				return v_opciones.GetPolicy(v_opciones.DefaultPolicyName);
			}
		}

		[Fact]
		public void UsaSinAccionAbreLaPoliticaPorDefectoATodo()
		{
			ProveedorDeOpcionesDeInyeccion v_proveedor = new ProveedorDeOpcionesDeInyeccion();
			v_proveedor.Cors().Usa();

			CorsPolicy v_politica = DamePoliticaPorDefecto(v_proveedor);

			Assert.True(v_politica.AllowAnyOrigin);
			Assert.True(v_politica.AllowAnyMethod);
			Assert.True(v_politica.AllowAnyHeader);
		}

		[Fact]
		public void UsaConAccionDaLaPoliticaDelLlamante()
		{
			ProveedorDeOpcionesDeInyeccion v_proveedor = new ProveedorDeOpcionesDeInyeccion();
			v_proveedor.Cors().Usa(p_politica => p_politica.WithOrigins("http://ejemplo.test").WithMethods("GET"));

			CorsPolicy v_politica = DamePoliticaPorDefecto(v_proveedor);

			Assert.False(v_politica.AllowAnyOrigin);
			Assert.Equal(new[] { "http://ejemplo.test" }, v_politica.Origins);
			Assert.Equal(new[] { "GET" }, v_politica.Methods);
		}

		[Fact]
		public void SinEleccionOTrasQuitaNoRegistraCors()
		{
			ProveedorDeOpcionesDeInyeccion v_sinEleccion = new ProveedorDeOpcionesDeInyeccion();
			ProveedorDeOpcionesDeInyeccion v_quitado = new ProveedorDeOpcionesDeInyeccion();
			v_quitado.Cors().Usa();
			v_quitado.Cors().Quita();

			foreach (ProveedorDeOpcionesDeInyeccion v_proveedor in new[] { v_sinEleccion, v_quitado })
			{
				ServiceCollection v_servicios = new ServiceCollection();
				v_servicios.ConfiguraCors(v_proveedor);
				// Empty means zero descriptors, not even options; unlike the helper above, no
				// logging is added first.
				Assert.Empty(v_servicios);
			}
		}
	}
}
