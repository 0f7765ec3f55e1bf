/*
 * Holds settings as plain properties: per-query document limits for regular and import queries,
 * parallelism levels for API sending, reprocessing and import, cache lifetime in minutes, and the
 * URLs of the identity, NFe, CTe and import APIs.
 */
namespace JalvaTec.eForms.PowerBIReport.Domain.Shared
{
    public class ConfigManager
    {
        public int MaximoDocumentosPorConsulta { get; set; }
        
        public int ParalelismoEnvioAPI { get; set; }

        public int ParalelismoReprocessamento { get; set; }

        public int ArmazenamentoCacheEmMinutos { get; set; }

        public string UrlApiIdentity { get; set; }

        public string UrlApiPowerBINFe { get; set; }

        public string UrlApiPowerBICTe { get; set; }

        public string UrlApiImportacao { get; set; }

        public int ParalelismoEnvioApiImportacao { get; set; }

        public int MaxDocsConsultaImportacao { get; set; }
    }
}
