/*
 * Caches form file bytes in memory per name for ten minutes, so repeated requests within that time
 * are served without reading the disk again. FindFormularyData runs under a shared static lock: on
 * a miss it reads the file at the given path and caches the bytes with an absolute expiration. A
 * missing file returns null.
 */
using System;
using System.IO;
using System.Runtime.Caching;

namespace JalvaTec.eForms.Services.Cache.Logos
{
    public class PlataformaFormularioCacheManager
    {
        private readonly MemoryCache _formularyCache = new MemoryCache("PlataformaFormularioCache");
        private readonly int _secondsLifeSpan = 600;

        private static PlataformaFormularioCacheManager _instance;
        public static PlataformaFormularioCacheManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PlataformaFormularioCacheManager();
                return _instance;
            }
        }

        private static readonly object _lock = new object();

        public PlataformaFormularioCacheManager() { }

        public byte[] FindFormularyData(string nome, string caminho)
        {
            lock (_lock)
            {
                // The key uses only the name, so a different path under the same name gets the
                // bytes cached from the first path until they expire.
                var cacheKey = "formularydata_"+nome;
                var bytesArquivo = this._formularyCache[cacheKey] as byte[];

                if (bytesArquivo == null)
                {
                    // Absolute expiry 600 seconds after the miss, whether or not the entry is read
                    // again.
                    var lifeTimeInSeconds = new System.DateTimeOffset(System.DateTime.Now.AddSeconds(this._secondsLifeSpan));
                    var arquivo = new FileInfo(caminho);
                    // Nothing is cached for a missing file, so each call checks the disk again.
                    if (!arquivo.Exists)
                        return null;
                    else
                    {
                        bytesArquivo = File.ReadAllBytes(caminho);
                        this._formularyCache.Add(cacheKey, bytesArquivo, lifeTimeInSeconds);
                    }
                }

                return bytesArquivo;
            }
        }
    }
}
