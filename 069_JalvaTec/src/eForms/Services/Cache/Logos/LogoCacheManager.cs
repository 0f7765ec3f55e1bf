using System.Runtime.Caching;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Services.Cache.Logos
{
    /// <summary>
    /// Per-process cache of logos loaded through the logo service. Each entry expires 60 seconds
    /// after it is added, however often it is read.
    /// </summary>
    public class LogoCacheManager
    {
        private MemoryCache _logoCache = new MemoryCache("LogoCache");
        private int _secondsLifeSpan = 60;

        private static LogoCacheManager _instance;
        public static LogoCacheManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new LogoCacheManager();
                return _instance;
            }
        }

        private static readonly object _lock = new object();

        /// <summary>
        /// Obtém o objeto LogoVO do cache, com base no nome da logo que está em cache.
        /// </summary>
        /// <param name="name">Nome cacheado que deseja obter no cache.</param>
        /// <returns>Retorna o objeto com todos os atributos da logo.</returns>
        public LogoVO FindLogoByName(string name)
        {
            // Lookup, load and add run under one lock, so concurrent misses for the same name
            // reach the service only once.
            lock (_lock)
            {
                var logoVO = this._logoCache[name] as LogoVO;
                if (logoVO == null)
                {
                    var logoService = (ILogoService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogoService);
                    logoVO = logoService.GetLogoByName(name);
                    //Caso a consulta da base não retorne resultado, cancela o processo de cache
                    if (logoVO == null)
                    {
                        // A missing logo is not cached, so every later call for that name queries
                        // the service again.
                        return null;
                    }
                    var lifeTimeInSeconds = new System.DateTimeOffset(System.DateTime.Now.AddSeconds(this._secondsLifeSpan));
                    this._logoCache.Add(name, logoVO, lifeTimeInSeconds);
                }
                return logoVO;
            }
        }
    }
}
