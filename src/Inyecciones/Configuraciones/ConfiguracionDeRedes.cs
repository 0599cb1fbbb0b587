/*
 * Extension methods that fetch or create the network options in the shared options provider and
 * apply them to a service collection.
 */
using Dalrazo.Redes.Configuraciones;
using Microsoft.Extensions.DependencyInjection;

namespace Dalrazo.Inyecciones.Configuraciones
{
	public static class ConfiguracionDeRedes
	{


		public static void ConfiguraRedes(this IServiceCollection p_servicios, OpcionesDeInyeccionDeRedes p_opciones)
		{
			p_opciones.Configura(p_servicios);
		}


		public static void ConfiguraRedes(this IServiceCollection p_servicios, ProveedorDeOpcionesDeInyeccion p_opciones)
		{
			p_servicios.ConfiguraRedes(p_opciones.Redes());
		}


		/// <summary>
		/// Creates and stores the options on first call, so every later call returns the same
		/// instance.
		/// </summary>
		public static OpcionesDeInyeccionDeRedes Redes(this ProveedorDeOpcionesDeInyeccion p_proveedor)
		{
			OpcionesDeInyeccionDeRedes opciones = p_proveedor.Dame<OpcionesDeInyeccionDeRedes>();
			if (opciones == null)
			{
				opciones = new OpcionesDeInyeccionDeRedes();
				p_proveedor.Asigna(opciones);
			}

			return opciones;
		}
	}
}
