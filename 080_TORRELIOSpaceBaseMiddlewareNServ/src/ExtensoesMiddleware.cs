using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace TORRELIO.Space.Base.Extensions
{
    /// <summary>
    /// The base-extension helpers the middleware calls that 016 does not hold: an embedded resource as text, and an action
    /// run over every item.
    /// </summary>
    public static class ExtensoesMiddleware
    {
        /// <summary>
        /// The text of the named manifest resource, or null when the assembly holds none by that name.
        /// </summary>
        public static string RetornarRecursoComoCadeiaDeCaracteres(this Assembly assembly, string nomeRecurso)
        {
            using (var stream = assembly.GetManifestResourceStream(nomeRecurso))
            {
                if (stream == null) return null;
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        public static void IterarTodos<T>(this IEnumerable<T> itens, Action<T> acao)
        {
            foreach (var item in itens)
                acao(item);
        }
    }
}
