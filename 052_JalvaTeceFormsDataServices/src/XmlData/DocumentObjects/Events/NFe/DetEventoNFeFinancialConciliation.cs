/*
 * Models the financial conciliation event: a header with versao, descEvento and verAplic, plus a
 * list of detPag payment entries. Each DetEventoNFeConciliationDetailing keeps its own payment
 * fields and owns two helper objects excluded from XML. One helper holds the paying establishment
 * and card data, the other the receiver. XML-mapped properties on the entry forward to these
 * helpers, so the serialized detPag is flat while the in-memory data is grouped. The ValidateInfo
 * metadata for the forwarded values sits on the helper classes.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeFinancialConciliation : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;
        
        [XmlElement("verAplic")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 3)]
        public string verAplic;

        [XmlIgnore]
        public override string Kind => "NFeFinancialConciliation";

        /// <summary>
        /// Each entry is written as a detPag element with no wrapper, so the field name
        /// conciliationDetailing never appears in the XML. DetEventoNFeConciliationDetailing is the
        /// only type declared for the list.
        /// </summary>
        [XmlElement(ElementName = "detPag", Type = typeof(DetEventoNFeConciliationDetailing))]
        public ArrayList conciliationDetailing = new ArrayList();
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeConciliationDetailing
    {
        [XmlElement("indPag")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 1, TagName = "indPag", UniqueId = "indPag", CustomVerifyAction = "VerifyIndPagNFe", Order = 1, Optional = true)]
        public string indPag;

        [XmlElement("tPag")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tPag", UniqueId = "tPag", Order = 2, CustomVerifyAction = "VerifytPagNFe")]
        public string tPag;
        
        /// <summary>
        /// The field is named xNome but is read and written as xPag; it is optional, with 2 to 60
        /// characters.
        /// </summary>
        [XmlElement("xPag")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xPag", UniqueId = "xPag", Order = 3, Optional = true)]
        public string xNome;

        /// <summary>
        /// vPag and dPag are required and are checked only through the VerifyVPag and VerifyDPag
        /// actions.
        /// </summary>
        [XmlElement("vPag")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vPag", UniqueId = "vPag", Order = 4, CustomVerifyAction = "VerifyVPag")]
        public string vPag;

        [XmlElement("dPag")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dPag", CustomVerifyAction = "VerifyDPag", UniqueId = "dPag", Order = 5)]
        public string dPag;

        /// <summary>
        /// Forwards to detailingEstablishment.cnpjPag. If detailingEstablishment is null, the
        /// getter returns null and XmlSerializer skips the CNPJPag element, and the setter discards
        /// the value instead of creating the object. The field starts with a new instance, so this
        /// happens only after someone sets it to null.
        /// </summary>
        [XmlElement("CNPJPag")]
        public string cnpjPag
        {
            get => this.detailingEstablishment?.cnpjPag;
            set
            {
                if (this.detailingEstablishment != null)
                {
                    this.detailingEstablishment.cnpjPag = value;
                }
            }
        }

        /// <summary>
        /// Same forwarding as cnpjPag: the getter yields null and the setter drops the value
        /// whenever detailingEstablishment is null.
        /// </summary>
        [XmlElement("UFPag")]
        public string UFPag
        {
            get => this.detailingEstablishment?.UFPag;
            set
            {
                if (this.detailingEstablishment != null)
                {
                    this.detailingEstablishment.UFPag = value;
                }
            }
        }

        /// <summary>
        /// CNPJIF, tBand and cAut also forward to detailingEstablishment, where the metadata marks
        /// all three optional.
        /// </summary>
        [XmlElement("CNPJIF")]
        public string CNPJIF
        {
            get => this.detailingEstablishment?.CNPJIF;
            set
            {
                if (this.detailingEstablishment != null)
                {
                    this.detailingEstablishment.CNPJIF = value;
                }
            }
        }

        [XmlElement("tBand")]
        public string tBand
        {
            get => this.detailingEstablishment?.tBand;
            set
            {
                if (this.detailingEstablishment != null)
                {
                    this.detailingEstablishment.tBand = value;
                }
            }
        }

        [XmlElement("cAut")]
        public string cAut
        {
            get => this.detailingEstablishment?.cAut;
            set
            {
                if (this.detailingEstablishment != null)
                {
                    this.detailingEstablishment.cAut = value;
                }
            }
        }

        /// <summary>
        /// Receiver values forward to detailingReceiver instead, with the same null handling. On
        /// deserialization, a CNPJReceb element lands in detailingReceiver.CNPJReceb.
        /// </summary>
        [XmlElement("CNPJReceb")]
        public string cnpjReceb
        {
            get => this.detailingReceiver?.CNPJReceb;
            set
            {
                if (this.detailingReceiver != null)
                {
                    this.detailingReceiver.CNPJReceb = value;
                }
            }
        }

        [XmlElement("UFReceb")]
        public string UFReceb
        {
            get => this.detailingReceiver?.UFReceb;
            set
            {
                if (this.detailingReceiver != null)
                {
                    this.detailingReceiver.UFReceb = value;
                }
            }
        }

        /// <summary>
        /// Excluded from XML, so its values are written only through the forwarding properties and
        /// never as a nested element. Replacing it with null makes those properties read null and
        /// ignore writes.
        /// </summary>
        [XmlIgnore]
        public DetEventoNFeConciliationDetailingEstablishment detailingEstablishment = new DetEventoNFeConciliationDetailingEstablishment();

        /// <summary>
        /// Backs cnpjReceb and UFReceb, and is likewise excluded so its values stay flat inside
        /// detPag.
        /// </summary>
        [XmlIgnore]
        public DetEventoNFeConciliationDetailinReceiver detailingReceiver = new DetEventoNFeConciliationDetailinReceiver();
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeConciliationDetailingEstablishment
    {
        /// <summary>
        /// These XmlElement names match the forwarding properties but take effect only if this
        /// class is serialized on its own, since the owning field is ignored. Both CNPJ fields here
        /// require exactly 14 characters through VerifyTCnpjRTC.
        /// </summary>
        [XmlElement("CNPJPag")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 14, MaxLenght = 14, TagName = "CNPJ",
            UniqueId = "CNPJ", CustomVerifyAction = "VerifyTCnpjRTC", Order = 1)]
        public string cnpjPag;

        [XmlElement("UFPag")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "UFPag", UniqueId = "UFPag", Order = 2, CustomVerifyAction = "VerifyCUFSigla")]
        public string UFPag;

        [XmlElement("CNPJIF")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 14, MaxLenght = 14, TagName = "CNPJIF", UniqueId = "CNPJIF", CustomVerifyAction = "VerifyTCnpjRTC", Order = 3, Optional = true)]
        public string CNPJIF;

        /// <summary>
        /// tBand takes 1 to 2 characters checked by VerifyTBandNFe, and cAut up to 128 characters;
        /// both are optional.
        /// </summary>
        [XmlElement("tBand")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 2, TagName = "tBand", UniqueId = "tBand", CustomVerifyAction = "VerifyTBandNFe", Order = 4, Optional = true)]
        public string tBand;

        [XmlElement("cAut")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 128, TagName = "cAut", UniqueId = "cAut", Order = 5, Optional = true)]
        public string cAut;
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeConciliationDetailinReceiver
    {
        /// <summary>
        /// Both receiver fields are required: a 14-character CNPJ checked by VerifyTCnpjRTC and a
        /// UF checked by VerifyCUFSigla.
        /// </summary>
        [XmlElement("CNPJReceb")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 14, MaxLenght = 14, TagName = "CNPJReceb", UniqueId = "CNPJReceb", CustomVerifyAction = "VerifyTCnpjRTC", Order = 1)]
        public string CNPJReceb;

        [XmlElement("UFReceb")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "UFReceb", UniqueId = "UFReceb", Order = 2, CustomVerifyAction = "VerifyCUFSigla")]
        public string UFReceb;
    }
}
