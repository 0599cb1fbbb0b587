/*
 * Extension methods that connect the CORS options to the shared options provider. Cors() fetches
 * the stored OpcionesDeInyeccionDeCors or creates and stores one. ConfiguraCors then applies those
 * options to a service collection.
 */
using Dalrazo.Redes.Configuraciones;
using Microsoft.Extensions.DependencyInjection;

namespace Dalrazo.Inyecciones.Configuraciones
{
    public static class ConfiguracionDeCors
    {


        public static void ConfiguraCors(this IServiceCollection p_servicios, OpcionesDeInyeccionDeCors p_opciones)
        {
            p_opciones.Configura(p_servicios);
        }


        public static void ConfiguraCors(this IServiceCollection p_servicios, ProveedorDeOpcionesDeInyeccion p_opciones)
        {
            ConfiguraCors(p_servicios, p_opciones.Cors());
        }


        public static OpcionesDeInyeccionDeCors Cors(this ProveedorDeOpcionesDeInyeccion p_proveedor)
        {
            OpcionesDeInyeccionDeCors opciones = p_proveedor.Dame<OpcionesDeInyeccionDeCors>();
            // On first use a new instance is stored, so later calls to Cors() return that same
            // object and settings made through it are kept.
            if (opciones == null)
            {
                opciones = new OpcionesDeInyeccionDeCors();
                p_proveedor.Asigna(opciones);
            }

            return opciones;
        }
    }
}
