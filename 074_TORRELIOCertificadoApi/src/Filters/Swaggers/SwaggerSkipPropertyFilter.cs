/*
 * Removes from a generated OpenAPI schema every property that carries SwaggerIgnoreAttribute on
 * the CLR type. Schema keys are compared to property names without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TORRELIO.Certificado.Base.Configuracoes;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace TORRELIO.Certificado.Api.Filters.Swaggers
{
    public class SwaggerSkipPropertyFilter : ISchemaFilter
    {
        public void Apply(IOpenApiSchema schema, SchemaFilterContext context)
        {
            // Primitive and array schemas have no properties, so there is nothing to remove.
            if (schema?.Properties == null)
            {
                return;
            }

            var propriedadesIgnoradas = context.Type.GetProperties()
                .Where(t => t.GetCustomAttribute<SwaggerIgnoreAttribute>() != null);
            foreach (var propriedadeIgnorada in propriedadesIgnoradas)
            {
                // SingleOrDefault throws InvalidOperationException if two schema keys differ only
                // by case.
                string propertyToRemove = schema.Properties.Keys
            .SingleOrDefault(x => string.Equals(x, propriedadeIgnorada.Name, StringComparison.OrdinalIgnoreCase));

                if (propertyToRemove != null)
                {
                    schema.Properties.Remove(propertyToRemove);
                }
            }
        }
    }
}
