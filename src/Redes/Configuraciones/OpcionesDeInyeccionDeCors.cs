/*
 * Holds at most one pending CORS setup and applies it to a service collection when asked. Usa()
 * picks a default policy open to any origin, method and header. Usa with an action picks a default
 * policy shaped by the caller's builder action. Quita() clears the choice. Each call replaces the
 * previous one, so only the last choice made before the internal Configura runs is registered, and
 * nothing is registered if none was made.
 */
using Dalrazo.Inyecciones.Configuraciones;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Cors;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Dalrazo.Redes.Configuraciones
{
    public class OpcionesDeInyeccionDeCors : IOpcionesDeInyeccion
    {
        /// <summary>
        /// Null until a Usa overload runs and again after Quita.
        /// </summary>
        private IConfiguracion configuracion;

        private interface IConfiguracion
        {
            void Configura(IServiceCollection p_servicios);
        }

        public void Quita()
        {
            this.configuracion = null;
        }

        public void Usa()
        {
            configuracion = new ConfiguracionEstandar();
        }

        public void Usa(Action<CorsPolicyBuilder> p_opciones)
        {
            configuracion = new Configuracion(p_opciones);
        }


        internal void Configura(IServiceCollection p_servicios)
        {
            // When nothing was chosen, the null-conditional call skips registration, so no CORS
            // services are added.
            configuracion?.Configura(p_servicios);
        }


        private class ConfiguracionEstandar : IConfiguracion
        {
            public ConfiguracionEstandar()
            {

            }

            public void Configura(IServiceCollection p_servicios)
            {
                p_servicios.AddCors(options =>
                {
                    options.AddDefaultPolicy(builder =>
                    {
                        builder
                            .AllowAnyOrigin()
                            .AllowAnyMethod()
                            .AllowAnyHeader()
                    ;
                    });
                });
            }

        }

        private class Configuracion : IConfiguracion
        {
            private readonly Action<CorsPolicyBuilder> opciones;

            /// <summary>
            /// The action is only stored here; it runs once the CORS options are built.
            /// </summary>
            public Configuracion(Action<CorsPolicyBuilder> p_opciones)
            {
                this.opciones = p_opciones;
            }

            public void Configura(IServiceCollection p_servicios)
            {
                p_servicios.AddCors(options =>
                {
                    // The caller's action is the only source of the policy's rules, so an empty
                    // action yields a default policy that allows nothing extra.
                    options.AddDefaultPolicy(opciones);
                });
            }

        }
    }
}
