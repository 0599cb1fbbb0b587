namespace Dalrazo.Inyecciones.Configuraciones
{
	/// <summary>
	/// Marca las opciones de inyección que guarda un <see cref="ProveedorDeOpcionesDeInyeccion"/>.
	/// </summary>
	public interface IOpcionesDeInyeccion
	{
	}
}
