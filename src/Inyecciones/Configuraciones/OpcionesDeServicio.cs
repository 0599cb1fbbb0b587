using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace Dalrazo.Inyecciones.Configuraciones
{
	/// <summary>
	/// Recoge cómo se registra un servicio: su ciclo de vida y los contratos de los que depende.
	/// </summary>
	public abstract class OpcionesDeServicio
	{
		private readonly List<Func<ServiceLifetime, ServiceDescriptor>> servicios = new List<Func<ServiceLifetime, ServiceDescriptor>>();

		internal ServiceLifetime CicloDeVida
		{
			get;
			private set;
		}

		/// <summary>
		/// Establece el ciclo de vida del servicio.
		/// </summary>
		/// <param name="p_cicloDeVida">Ciclo de vida del servicio.</param>
		public void TieneCicloDeVida(ServiceLifetime p_cicloDeVida)
		{
			this.CicloDeVida = p_cicloDeVida;
		}

		/// <summary>
		/// Registra que <typeparamref name="TContrato"/> se resuelve con <typeparamref name="TServicio"/>.
		/// </summary>
		/// <param name="p_cicloDeVida">Ciclo de vida; si es <see langword="null"/>, el del servicio.</param>
		protected void Usa<TContrato, TServicio>(ServiceLifetime? p_cicloDeVida) where TContrato : class where TServicio : class, TContrato
		{
			this.servicios.Add(v_cicloDelServicio => new ServiceDescriptor(typeof(TContrato), typeof(TServicio), p_cicloDeVida ?? v_cicloDelServicio));
		}

		/// <summary>
		/// Registra que <typeparamref name="TContrato"/> se resuelve con la instancia que crea la factoría.
		/// </summary>
		/// <param name="p_proveedor">Factoría de la instancia.</param>
		/// <param name="p_cicloDeVida">Ciclo de vida; si es <see langword="null"/>, el del servicio.</param>
		protected void Usa<TContrato, TServicio>(Func<IServiceProvider, TServicio> p_proveedor, ServiceLifetime? p_cicloDeVida) where TContrato : class where TServicio : class, TContrato
		{
			this.servicios.Add(v_cicloDelServicio => new ServiceDescriptor(typeof(TContrato), p_proveedor, p_cicloDeVida ?? v_cicloDelServicio));
		}

		/// <summary>
		/// Devuelve los registros de los contratos recogidos con Usa.
		/// </summary>
		internal IEnumerable<ServiceDescriptor> DameServicios()
		{
			foreach (Func<ServiceLifetime, ServiceDescriptor> v_servicio in this.servicios)
			{
				yield return v_servicio.Invoke(this.CicloDeVida);
			}
		}
	}
}
