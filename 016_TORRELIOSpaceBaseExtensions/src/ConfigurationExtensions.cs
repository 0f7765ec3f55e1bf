using Microsoft.Extensions.Configuration;

namespace TORRELIO.Space.Base.Extensions
{
    public static class ConfigurationExtensions
    {
        /// <summary>Binds the named section onto a new T; null when the section is absent.</summary>
        public static T CarregarConfiguracoes<T>(this IConfiguration configuration, string secao) where T : class
            => configuration.GetSection(secao).Get<T>();
    }
}
