using System;
using System.Collections.Generic;

namespace Dalrazo.Inyecciones.Configuraciones
{
	/// <summary>
	/// Guarda una instancia de opciones de inyección por cada tipo.
	/// </summary>
	public class ProveedorDeOpcionesDeInyeccion
	{
		private readonly Dictionary<Type, IOpcionesDeInyeccion> opciones = new Dictionary<Type, IOpcionesDeInyeccion>();

		/// <summary>
		/// Devuelve las opciones guardadas para el tipo <typeparamref name="T"/>.
		/// </summary>
		/// <returns>La instancia guardada, o <see langword="null"/> si no hay ninguna.</returns>
		public T Dame<T>() where T : class, IOpcionesDeInyeccion
		{
			IOpcionesDeInyeccion v_opciones;
			return this.opciones.TryGetValue(typeof(T), out v_opciones) ? (T)v_opciones : null;
		}

		/// <summary>
		/// Guarda las opciones para el tipo <typeparamref name="T"/>, sustituyendo las anteriores.
		/// </summary>
		/// <param name="p_opciones">Instancia a guardar.</param>
		public void Asigna<T>(T p_opciones) where T : class, IOpcionesDeInyeccion
		{
			this.opciones[typeof(T)] = p_opciones;
		}
	}
}
