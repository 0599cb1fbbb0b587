/*
 * Records one choice of web request service and applies it to a service collection when the
 * internal Configura is called. UsaPeticionesWeb and UsaPeticionesSpyApi each store a
 * Configuracion pairing the implementation type T with an options type. A later call replaces an
 * earlier one, and Quita clears it. On Configura the stored setup registers T as
 * IServicioDePeticionesWeb with scoped lifetime and the caller's options. It then adds a scoped
 * HttpClient taken from the registered IProveedorDeClienteHttp.
 */
using Microsoft.Extensions.DependencyInjection;
using Dalrazo.Inyecciones.Configuraciones;
using Dalrazo.Redes.Servicios;
using System;
using System.Net.Http;

namespace Dalrazo.Redes.Configuraciones
{
	public class OpcionesDeInyeccionDeRedes : IOpcionesDeInyeccion
	{
		/// <summary>
		/// Null until a Usa method runs and after Quita, in which case Configura registers nothing.
		/// </summary>
		private IConfiguracion configuracion;

		private interface IConfiguracion
		{
			void Configura(IServiceCollection p_servicios);
		}


		internal void Configura(IServiceCollection p_servicios)
		{
			this.configuracion?.Configura(p_servicios);
		}


		public void Quita()
		{
			this.configuracion = null;
		}


		/// <summary>
		/// The action is not run here; it runs inside Configura when the service is registered.
		/// </summary>
		public void UsaPeticionesWeb<T>(Action<OpcionesServicioPeticionWeb> p_configuracion) where T : class, IServicioDePeticionesWeb
		{
			this.configuracion = new Configuracion<T, OpcionesServicioPeticionWeb>(p_configuracion);
		}


		public void UsaPeticionesSpyApi<T>(Action<OpcionesServicioPeticionesSpyApi> p_configuracion) where T : class, IServicioDePeticionesWeb
		{
			this.configuracion = new Configuracion<T, OpcionesServicioPeticionesSpyApi>(p_configuracion);
		}


		public sealed class OpcionesServicioPeticionWeb : OpcionesDeServicio
		{
			/// <summary>
			/// Passes the IProveedorDeClienteHttp contract, the chosen type and the lifetime,
			/// scoped unless given, to the base Usa, then returns this so calls can be chained.
			/// </summary>
			public OpcionesServicioPeticionWeb UsaProveedorDeCliente<TService>(ServiceLifetime? p_serviceLifetime = ServiceLifetime.Scoped) where TService : class, IProveedorDeClienteHttp
			{
				Usa<IProveedorDeClienteHttp, TService>(p_serviceLifetime);

				return this;
			}


			/// <summary>
			/// Same as the overload above, but the instance is built by the given factory from the
			/// service provider.
			/// </summary>
			public OpcionesServicioPeticionWeb UsaProveedorDeCliente<TService>(Func<IServiceProvider, TService> p_proveedor, ServiceLifetime? p_serviceLifetime = ServiceLifetime.Scoped) where TService : class, IProveedorDeClienteHttp
			{
				Usa<IProveedorDeClienteHttp, TService>(p_proveedor, p_serviceLifetime);

				return this;
			}
		}


		/// <summary>
		/// Adds authorization provider choices on top of the client provider choices of the plain
		/// web options.
		/// </summary>
		public sealed class OpcionesServicioPeticionesSpyApi : OpcionesDeServicio
		{
			public OpcionesServicioPeticionesSpyApi UsaProveedorDeCliente<TService>(ServiceLifetime? p_serviceLifetime = ServiceLifetime.Scoped) where TService : class, IProveedorDeClienteHttp
			{
				Usa<IProveedorDeClienteHttp, TService>(p_serviceLifetime);

				return this;
			}

			public OpcionesServicioPeticionesSpyApi UsaProveedorDeCliente<TService>(Func<IServiceProvider, TService> p_proveedor, ServiceLifetime? p_serviceLifetime = ServiceLifetime.Scoped) where TService : class, IProveedorDeClienteHttp
			{
				Usa<IProveedorDeClienteHttp, TService>(p_proveedor, p_serviceLifetime);

				return this;
			}

			/// <summary>
			/// Pairs IProveedorDeAutorizacionSpyApi with the chosen type, scoped unless another
			/// lifetime is given.
			/// </summary>
			public OpcionesServicioPeticionesSpyApi UsaProveedorDeAutorizacion<TService>(ServiceLifetime? p_serviceLifetime = ServiceLifetime.Scoped) where TService : class, IProveedorDeAutorizacionSpyApi
			{
				Usa<IProveedorDeAutorizacionSpyApi, TService>(p_serviceLifetime);

				return this;
			}

			public OpcionesServicioPeticionesSpyApi UsaProveedorDeAutorizacion<TService>(Func<IServiceProvider, TService> p_proveedor, ServiceLifetime? p_serviceLifetime = ServiceLifetime.Scoped) where TService : class, IProveedorDeAutorizacionSpyApi
			{
				Usa<IProveedorDeAutorizacionSpyApi, TService>(p_proveedor, p_serviceLifetime);

				return this;
			}
		}


		/// <summary>
		/// C must have a parameterless constructor, which IncluyeServicio relies on through its
		/// new() constraint to create the options passed to the caller's action.
		/// </summary>
		private class Configuracion<T, C> : IConfiguracion where T : class, IServicioDePeticionesWeb where C : OpcionesDeServicio, new()
		{
			private readonly Action<C> configuracion;

			public Configuracion(Action<C> p_configuracion)
			{
				this.configuracion = p_configuracion;
			}


			/// <summary>
			/// The HttpClient registered after the service is resolved through
			/// IProveedorDeClienteHttp, so resolving HttpClient fails unless a client provider was
			/// registered, for example with UsaProveedorDeCliente. DameCliente is called with no
			/// certificate.
			/// </summary>
			public void Configura(IServiceCollection p_servicios)
			{
				p_servicios.IncluyeServicio<IServicioDePeticionesWeb, T, C>(opciones =>
				{
					// The scoped lifetime is set before the caller's action runs, so the caller's
					// options are applied after it.
					opciones.TieneCicloDeVida(ServiceLifetime.Scoped);
					configuracion.Invoke(opciones);
				});

				// This because the SpyApi Redes is dedicated to .Scoped lifetime ...
				p_servicios.AddScoped(s => s.GetRequiredService<IProveedorDeClienteHttp>().DameCliente());
			}
		}
	}
}
