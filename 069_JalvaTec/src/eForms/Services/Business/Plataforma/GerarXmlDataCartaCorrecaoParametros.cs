/*
 * Settable property bag with no logic: a branch CNPJ, a key, document and event XML each paired
 * with an authorization XML, and a TorrelioJobType job type.
 */
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Business.Plataforma
{
    public sealed class GerarXmlDataCartaCorrecaoParametros
    {
        public string CnpjFilial { get; set; }
        public string Chave { get; set; }
        public string XmlDocumento { get; set; }
        public string XmlAutDocumento { get; set; }
        public string XmlEvento { get; set; }
        public string XmlAutEvento { get; set; }
        public TorrelioJobType TipoJob { get; set; }
    }
}
