using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Integration
{
    /// <summary>
    /// Integration file settings read from XML; each property maps to the element name given in its
    /// attribute, so renaming a property leaves the XML unchanged.
    /// </summary>
    public class DefaultIntegrationFieldsVO
    {
        /// <summary>
        /// Defaults apply only when the element is absent, because XmlSerializer sets only the
        /// elements it finds after running this constructor.
        /// </summary>
        public DefaultIntegrationFieldsVO()
        {
            // Values default
            HaveDigVal = true;
            // Pattern tokens in braces are kept verbatim; only the event patterns carry
            // {tpEvento}, and the DFe and destination consult patterns have no {chave}.
            PatternFileNameProcEvent = "{chave}_{tpEvento}_{data}_{hora}_procevt";
            PatternFileNameRelated = "{chave}_{data}_{hora}_rel";
            PatternFileNameError = "{chave}_{data}_{hora}_erro";
            PatternFileNameEPEC = "{chave}_{data}_{hora}_epec";
            PatternFileNameDPEC = "{chave}_{data}_{hora}_dpec";
            PatternFileNamePrint = "{chave}_{data}_{hora}_imp";
            PatternFileNameInut = "{chave}_{data}_{hora}_inut";
            PatternFileNameCanc2 = "{chave}_{data}_{hora}_canc2";
            PatternFileNameCanc = "{chave}_{data}_{hora}_canc";
            PatternFileNameEnv = "{chave}_{data}_{hora}_env";
            PatternFileNameADe = "{chave}_{data}_{hora}_ade";
            // This pattern and the DFe pattern below lack {chave}, so two files of the same kind
            // created in the same {data}_{hora} get the same name.
            PatternFileNameDestConsult = "{data}_{hora}_consDest";
            PatternFileNameEvent = "{chave}_{tpEvento}_{data}_{hora}_evt";
            PatternFileNameDFe = "{data}_{hora}_DFe";

            // Encode, HaveHierarchy, HyphenSeparator and AdditionalRepositories get no value here,
            // so they keep 0, false and null unless the XML supplies them.
            RemoveTimeZone = false;
            // Every return kind is integrated by default; a configuration has to switch off each
            // unwanted kind explicitly.
            IntegrateReturnSend = true;
            IntegrateReturnNullify = true;
            IntegrateReturnDPEC = true;
            IntegrateReturnError = true;
            IntegrateReturnProcEvent = true;
            IntegrateReturnCancCut = true;
            IntegrateReturnConsDest = true;
            IntegrateReturnCancel = true;
            IntegrateReturnPrint = true;
            IntegrateReturnRelated = true;
            IntegrateReturnEvent = true;
            IntegrateReturnADe = true;
            IntegrateReturnEPEC = true;
            IntegrateReturnAuditorNFe = true;
            IntegrateReturnDFe = true;
            IntegrateReturnConsNaoEnc = true;
        }

        /// <summary>
        /// Exemple: &lt;patternFileNameEvent&gt;{chave}_{tpEvento}_{data}_{hora}_evt&lt;/patternFileNameEvent&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameEvent")]
        public string PatternFileNameEvent { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameDestConsult&gt;{data}_{hora}_consDest&lt;/patternFileNameDestConsult&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameDestConsult")]
        public string PatternFileNameDestConsult { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameADe&gt;{chave}_{data}_{hora}_ade&gt;/patternFileNameADe&lt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameADe")]
        public string PatternFileNameADe { get; set; }

        /// <summary>
        /// Exemple: &lt;encode&gt;65001&lt;/encode&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "encode")]
        public int Encode { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameEnv&gt;{chave}_{data}_{hora}_env&lt;/patternFileNameEnv&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameEnv")]
        public string PatternFileNameEnv { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameCanc&gt;{chave}_{data}_{hora}_canc&lt;/patternFileNameCanc&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameCanc")]
        public string PatternFileNameCanc { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameCanc2&gt;{chave}_{data}_{hora}_canc2&lt;/patternFileNameCanc2&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameCanc2")]
        public string PatternFileNameCanc2 { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameInut&gt;{chave}_{data}_{hora}_inut&lt;/patternFileNameInut&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameInut")]
        public string PatternFileNameInut { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNamePrint&gt;{chave}_{data}_{hora}_imp&lt;/patternFileNamePrint&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNamePrint")]
        public string PatternFileNamePrint { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameDPEC&gt;{chave}_{data}_{hora}_dpec&lt;/patternFileNameDPEC&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameDPEC")]
        public string PatternFileNameDPEC { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameEPEC&gt;{chave}_{data}_{hora}_epec&lt;/patternFileNameEPEC&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameEPEC")]
        public string PatternFileNameEPEC { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameError&gt;{chave}_{data}_{hora}_erro&lt;/patternFileNameError&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameError")]
        public string PatternFileNameError { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameRelated&gt;{chave}_{data}_{hora}_rel&lt;/patternFileNameRelated&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameRelated")]
        public string PatternFileNameRelated { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameProcEvent&gt;{chave}_{tpEvento}_{data}_{hora}_procevt&lt;/patternFileNameProcEvent&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameProcEvent")]
        public string PatternFileNameProcEvent { get; set; }

        /// <summary>
        /// Exemple: &lt;patternFileNameDFe&gt;{data}_{hora}_DFe&lt;/patternFileNameDFe&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "patternFileNameDFe")]
        public string PatternFileNameDFe { get; set; }

        /// <summary>
        /// Exemple: &lt;filePath&gt;C:\jalvatec\fisconforme\resultado&lt;/filePath&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "filePath")]
        public string FilePath { get; set; }

        /// <summary>
        /// Exemple: &lt;fileType&gt;XML&lt;/fileType&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "fileType")]
        public string FileType { get; set; }

        /// <summary>
        /// Indica se utiliza estrutura de pastas na integração
        /// Exemple: &lt;haveHierarchy&gt;true&lt;/haveHierarchy&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "haveHierarchy")]
        public bool HaveHierarchy { get; set; }

        /// <summary>
        /// Exemple: &lt;hyphenSeparator&gt;true&lt;/hyphenSeparator&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "hyphenSeparator")]
        public bool HyphenSeparator { get; set; }

        /// <summary>
        /// Exemple: &lt;haveDigVal&gt;true&lt;/haveDigVal&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "haveDigVal")]
        public bool HaveDigVal { get; set; }

        /// <summary>
        /// Exemple: &lt;removeTimeZone&gt;false&lt;/removeTimeZone&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "removeTimeZone")]
        public bool RemoveTimeZone { get; set; }

        /// <summary>
        /// Integra retorno do envio. Ex.: &lt;retEnviNFe&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnSend&gt;true&lt;/integrateReturnSend&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnSend")]
        public bool IntegrateReturnSend { get; set; }

        /// <summary>
        /// Integra retorno da inutilizão. Ex.: &lt;retInutNFe&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnNullify&gt;true&lt;/integrateReturnNullify&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnNullify")]
        public bool IntegrateReturnNullify { get; set; }

        /// <summary>
        /// Integra retorno de DPEC do DPEC. Ex.: &lt;retDPEC&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnDPEC&gt;true&lt;/integrateReturnDPEC&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnDPEC")]
        public bool IntegrateReturnDPEC { get; set; }

        /// <summary>
        /// Integra o item de importação quando há falha de schema
        /// <para>
        /// Exemple: &lt;integrateReturnError&gt;true&lt;/integrateReturnError&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnError")]
        public bool IntegrateReturnError { get; set; }

        /// <summary>
        /// Integra nfe de evento com o retorno do evento. Ex.: &lt;procEventoNFe&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnProcEvent&gt;true&lt;/integrateReturnProcEvent&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnProcEvent")]
        public bool IntegrateReturnProcEvent { get; set; }

        /// <summary>
        /// Integra o xml cancelado do xml autorizado. Ex.: &lt;retCancNFe&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnCancCut&gt;true&lt;/integrateReturnCancCut&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnCancCut")]
        public bool IntegrateReturnCancCut { get; set; }

        /// <summary>
        /// Integra consulta sefaz em lote. Ex.: &lt;retConsSitNFeDest&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnConsDest&gt;true&lt;/integrateReturnConsDest&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnConsDest")]
        public bool IntegrateReturnConsDest { get; set; }

        /// <summary>
        /// Integra o retorno do cancelamento. Ex.: &lt;retCancNFe&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnCancel&gt;true&lt;/integrateReturnCancel&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnCancel")]
        public bool IntegrateReturnCancel { get; set; }

        /// <summary>
        /// Exemple: &lt;integrateReturnPrint&gt;true&lt;/integrateReturnPrint&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnPrint")]
        public bool IntegrateReturnPrint { get; set; }

        /// <summary>
        /// Integra o PDF relacionado de CTe ou MDFe. Ex.: danfe ou damdfe
        /// <para>
        /// Exemple: &lt;integrateReturnRelated&gt;true&lt;/integrateReturnRelated&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnRelated")]
        public bool IntegrateReturnRelated { get; set; }

        /// <summary>
        /// Exemple: &lt;integrateReturnEvent&gt;true&lt;/integrateReturnEvent&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnEvent")]
        public bool IntegrateReturnEvent { get; set; }

        /// <summary>
        /// Integra a ADe. Ex.: &lt;retAdministracaoDFe&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnADe&gt;true&lt;/integrateReturnADe&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnADe")]
        public bool IntegrateReturnADe { get; set; }

        /// <summary>
        /// Integra retorno de EPEC do EPEC. Ex.: &lt;infEPEC&gt;
        /// <para>
        /// Exemple: &lt;integrateReturnEPEC&gt;true&lt;/integrateReturnEPEC&gt;
        /// </para>
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnEPEC")]
        public bool IntegrateReturnEPEC { get; set; }

        /// <summary>
        /// Exemple: &lt;integrateReturnAuditorNFe&gt;true&lt;/integrateReturnAuditorNFe&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnAuditorNFe")]
        public bool IntegrateReturnAuditorNFe { get; set; }

        /// <summary>
        /// Exemple: &lt;integrateReturnDFe&gt;true&lt;/integrateReturnDFe&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnDFe")]
        public bool IntegrateReturnDFe { get; set; }

        /// <summary>
        /// Exemple: &lt;integrateReturnConsNaoEnc&gt;true&lt;/integrateReturnConsNaoEnc&gt;
        /// </summary>
        [XmlElementAttribute(ElementName = "integrateReturnConsNaoEnc")]
        public bool IntegrateReturnConsNaoEnc { get; set; }

        /// <summary>
        /// Exemple: &lt;additionalRepositories&gt;
        ///     &lt;repository&gt;COMPEL&lt;/repository&gt;
        /// &lt;/additionalRepositories&gt;
        /// </summary>
        [XmlArrayAttribute(ElementName = "additionalRepositories")]
        [XmlArrayItem(ElementName = "repository")]
        public List<string> AdditionalRepositories { get; set; }

        /// <summary>
        /// Tipo de integração do erro de schema:
        /// <para>
        /// 1 - Indica que será salvo um arquivo com a mensagem de erro de schema
        /// </para>
        /// <para>
        /// 2 - Indica que será gravada a tabela de notas inválidas
        /// </para>
        /// Exemple: &lt;schemaErrorIntegrationType>2&lt;/schemaErrorIntegrationType>
        /// </summary>
        [XmlElementAttribute(ElementName = "schemaErrorIntegrationType")]
        public SchemaErrorIntegrationTypeEnum SchemaErrorIntegrationType { get; set; }
    }
}
