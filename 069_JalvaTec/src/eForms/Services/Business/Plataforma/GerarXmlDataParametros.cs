/*
 * Settable property bag with no logic holding a branch CNPJ, key, document XML, two authorization
 * XML strings, extra documents, job type, integer status and print-kind values, and a portal-print
 * flag.
 */
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Business.Plataforma
{
    public sealed class GerarXmlDataParametros
    {
        public string CnpjFilial { get; set; }
        public string Chave { get; set; }
        public string XmlDocumento { get; set; }
        public string XmlAut { get; set; }
        public string XmlAutEpec { get; set; }
        public string ExtraDocs { get; set; }
        public TorrelioJobType TipoJob { get; set; }
        public int Situacao { get; set; }
        public int TipoImpressao { get; set; }
        public bool ImpressaoViaPortal { get; set; }
    }
}
