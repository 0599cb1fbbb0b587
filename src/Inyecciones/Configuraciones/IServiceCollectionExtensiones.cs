using Microsoft.Extensions.DependencyInjection;
using System;

namespace Dalrazo.Inyecciones.Configuraciones
{
	/// <summary>
	/// Métodos para ampliar <see cref="IServiceCollection"/>.
	/// </summary>
	public static class IServiceCollectionExtensiones
	{
		/// <summary>
		/// Registra <typeparamref name="TServicio"/> como <typeparamref name="TContrato"/> con las opciones que configura la acción.
		/// </summary>
		/// <param name="p_servicios">Colección de servicios.</param>
		/// <param name="p_configuracion">Acción que configura las opciones del servicio.</param>
		public static void IncluyeServicio<TContrato, TServicio, TOpciones>(this IServiceCollection p_servicios, Action<TOpciones> p_configuracion) where TContrato : class where TServicio : class, TContrato where TOpciones : OpcionesDeServicio, new()
		{
			TOpciones v_opciones = new TOpciones();
			p_configuracion.Invoke(v_opciones);
			p_servicios.Add(new ServiceDescriptor(typeof(TContrato), typeof(TServicio), v_opciones.CicloDeVida));
			foreach (ServiceDescriptor v_servicio in v_opciones.DameServicios())
			{
				p_servicios.Add(v_servicio);
			}
		}
	}
}
