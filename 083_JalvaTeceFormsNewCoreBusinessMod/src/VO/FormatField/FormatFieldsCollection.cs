using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FormatField
{
    /// <summary>
    ///     Classe que guarda os campos que podem gerar alterações no layout do boleto de acordo com o valor do campo
    /// </summary>
    public class FormatFieldsCollection
    {
        /// <summary>
        /// Método construtor da classe FormatFieldsCollection
        /// </summary>
        public FormatFieldsCollection()
        {
            // Both containers exist before use, so callers can add entries without null checks.
            FormatFieldsList = new List<FormatFieldVO>();
            FormatFields = new Dictionary<string, FormatFieldVO>();
        }

        /// <summary>
        /// Método construtor da classe FormatFieldsCollection
        /// </summary>
        /// <param name="type"> Tipo dos formatFieldsCollection, EX: CTe, NFe, MDFe... </param>
        /// <param name="loadDefaultFields"> Se a coleção de campos do configurador devem ser carregados ou não </param>
        public FormatFieldsCollection(FormatFieldsType type, bool loadDefaultFields)
        {
            FormatFieldsList = new List<FormatFieldVO>();
            FormatFields = new Dictionary<string, FormatFieldVO>();
            Type = type;

            // If loadDefaultFields is false, or the type has no case below, the collection starts
            // empty.
            if (loadDefaultFields)
            {
                // Defaults go into the dictionary only, and FormatFieldsList stays empty until a
                // caller fills it.
                switch (type)
                {
                    case FormatFieldsType.CTe:

                        // Each key equals the field's Name, so a lookup by tag name finds its
                        // format. Per the FormatField docs, FormatType holds the rounding places,
                        // so 2 keeps two decimals.
                        FormatFields["vMerc"] = new FormatFieldVO("vMerc", "Valor da mercadoria", 2, true, true);
                        // The parent-tag prefix keeps the two vCarga fields apart. With one shared
                        // key, the later assignment would overwrite the earlier one.
                        FormatFields["infCarga.vCarga"] = new FormatFieldVO("infCarga.vCarga", "Valor total da carga", 2, true, true);
                        FormatFields["seg.vCarga"] = new FormatFieldVO("seg.vCarga", "Valor da carga para efeito de averbação", 2, true, true);
                        FormatFields["vComp"] = new FormatFieldVO("vComp", "Valor do componente", 2, true, true);
                        FormatFields["vTPrest"] = new FormatFieldVO("vTPrest", "Valor total da prestação de serviço", 2, true, true);
                        FormatFields["vRec"] = new FormatFieldVO("vRec", "Valor a receber", 2, true, true);
                        FormatFields["vBC"] = new FormatFieldVO("vBC", "Valor da BC do ICMS", 2, true, true);
                        FormatFields["vICMS"] = new FormatFieldVO("vICMS", "Valor do ICMS", 2, true, true);
                        FormatFields["vTValePed"] = new FormatFieldVO("vTValePed", "Valor total dos vales pedágio", 2, true, true);
                        FormatFields["vUnit"] = new FormatFieldVO("vUnit", "Valor unitário do veículo", 2, true, true);
                        FormatFields["vFrete"] = new FormatFieldVO("vFrete", "Valor do frete", 2, true, true);
                        // The pipeline tariff keeps six places, while the other monetary values
                        // here keep two.
                        FormatFields["duto.vTar"] = new FormatFieldVO("duto.vTar", "Valor da tarifa - modal dutoviário", 6, true,
                            true);
                        FormatFields["tarifa.vTar"] = new FormatFieldVO("tarifa.vTar", "Valor da tarifa - modal aéreo", 2, true, true);
                        FormatFields["pICMS"] = new FormatFieldVO("pICMS", "Alíquota do ICMS", 2, true, true);
                        FormatFields["qCarga"] = new FormatFieldVO("qCarga", "Quantidade da carga", 4, true, true);
                        

                        break;
                    // vBC, vICMS, pICMS and vFrete repeat CTe keys, but only one branch runs per
                    // instance, so they never clash. Within a branch, a repeated key would
                    // silently replace the earlier entry.
                    case FormatFieldsType.NFe:

                        FormatFields["vBC"] = new FormatFieldVO("vBC", "Valor da BC do ICMS", 2, true, true);
                        FormatFields["vICMS"] = new FormatFieldVO("vICMS", "Valor do ICMS", 2, true, true);
                        FormatFields["pICMS"] = new FormatFieldVO("pICMS", "Alíquota do ICMS", 2, true, true);
                        FormatFields["vICMSST"] = new FormatFieldVO("vICMSST", "Valor do ICMS ST", 2, true, true);
                        FormatFields["pICMSST"] = new FormatFieldVO("pICMSST", "Alíquota do ICMS ST", 2, true, true);
                        FormatFields["vBCST"] = new FormatFieldVO("vBCST", "Valor da BC do ICMS ST", 2, true, true);
                        FormatFields["pMVAST"] = new FormatFieldVO("pMVAST", "Percentual da margem de valor adicionado ICMS ST",
                            2, true, true);
                        FormatFields["pRedBC"] = new FormatFieldVO("pRedBC", "Percentual de redução da BC", 2, true, true);
                        FormatFields["vST"] = new FormatFieldVO("vST", "Valor total do ICMS ST", 2, true, true);
                        FormatFields["pRedBCST"] = new FormatFieldVO("pRedBCST", "Percentual de redução da BC ICMS ST", 2, true, true);
                        FormatFields["vProd"] = new FormatFieldVO("vProd", "Valor dos produtos e serviços", 2, true, true);
                        FormatFields["vFrete"] = new FormatFieldVO("vFrete", "Valor total do frete", 2, true, true);
                        FormatFields["vSeg"] = new FormatFieldVO("vSeg", "Valor total do seguro", 2, true, true);
                        FormatFields["vDesc"] = new FormatFieldVO("vDesc", "Valor do desconto", 2, true, true);
                        FormatFields["vOutro"] = new FormatFieldVO("vOutro", "Outras despesas acessórias", 2, true, true);
                        FormatFields["vNF"] = new FormatFieldVO("vNF", "Valor total da NF-e", 2, true, true);
                        FormatFields["pesoB"] = new FormatFieldVO("pesoB", "Peso bruto", 3, true, true);
                        FormatFields["pesoL"] = new FormatFieldVO("pesoL", "Peso líquido", 3, true, true);
                        FormatFields["qTrib"] = new FormatFieldVO("qTrib", "Quantidade tributável", 4, true, true);
                        FormatFields["vUnCom"] = new FormatFieldVO("vUnCom", "Valor unitário de comercialização", 4, true, true);
                        FormatFields["vIPI"] = new FormatFieldVO("vIPI", "Valor do IPI", 2, true, true);
                        FormatFields["pIPI"] = new FormatFieldVO("pIPI", "Alíquota do IPI", 2, true, true);
                        FormatFields["vServ"] = new FormatFieldVO("vServ", "Valor do serviço", 2, true, true);
                        FormatFields["vISS"] = new FormatFieldVO("vISS", "Valor total do ISS", 2, true, true);
                        FormatFields["vDup"] = new FormatFieldVO("vDup", "Valor da duplicata", 2, true, true);
                        FormatFields["vPMC"] = new FormatFieldVO("vPMC", "Preço máximo ao consumidor", 2, true, true);
                        // qLote and qCom are the only defaults with neither comma nor thousands
                        // separator.
                        FormatFields["qLote"] = new FormatFieldVO("qLote", "Quantidade de produtos no lote", 4, false, false);
                        FormatFields["qCom"] = new FormatFieldVO("qCom", "Quantidade comercial  do produto", -1, false, false);
                        
                        break;

                    // MDFe reuses the qCarga key for gross weight and keeps four places.
                    case FormatFieldsType.MDFe:

                        FormatFields["vCarga"] = new FormatFieldVO("vCarga", "Valor total da carga", 2, true, true);
                        FormatFields["qCarga"] = new FormatFieldVO("qCarga", "Peso bruto total da carga", 4, true, true);
                        FormatFields["vNF"] = new FormatFieldVO("vNF", "Valor total da NF", 2, true, true);
                        break;
                }
            }
        }

        public string Name { get; set; }

        public long Id { get; set; }

        /// <summary>
        /// XmlSerializer cannot serialize an IDictionary, so this member is skipped. Only
        /// FormatFieldsList persists, and entries held only in the dictionary are lost on save.
        /// </summary>
        [XmlIgnore]
        public IDictionary<string, FormatFieldVO> FormatFields { get; set; }

        public List<FormatFieldVO> FormatFieldsList { get; set; }

        public FormatFieldsType Type { get; set; }
    }

    /// <summary>
    /// This is an in-memory twin of FormatField that uses public fields instead of attributed
    /// properties. Without XmlElement names, its elements are written as Name, Description and so
    /// on, not the lower-case names FormatField uses.
    /// </summary>
    public class FormatFieldVO
    {
        public string Name;
        public string Description;
        public int FormatType;
        public bool UseComma;
        public bool UseThousandsSeparator;

        public FormatFieldVO()
        {

        }

        public FormatFieldVO(string name, string descr, int formatType, bool comma, bool separator)
        {
            Name = name;
            Description = descr;
            FormatType = formatType;
            UseComma = comma;
            UseThousandsSeparator = separator;
        }
    }

    /// <summary>
    /// Classe utilizada para guardar os campos na forma de XML, e depois ser salvo no banco de dados
    /// </summary>
    [XmlRoot("formatFields")]
    public class FormatFieldsConfigXml
    {
        /// <summary>
        /// Método construtor da classe FormatFieldsConfigXml
        /// </summary>
        public FormatFieldsConfigXml()
        {
            FormatFields = new List<FormatField>();
        }

        /// <summary>
        /// Lista de FormatFields que essa coleção contém
        /// </summary>
        public List<FormatField> FormatFields
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Classe que guarda os campos que podem gerar alterações no layout do boleto
    /// </summary>
    public class FormatField
    {
        /// <summary>
        ///     Nome do campo
        /// </summary>
        [XmlElement(ElementName = "name")]
        public virtual string Name { get; set; }

        /// <summary>
        /// Descrição do campo para que o usuário saiba o campo
        /// </summary>
        [XmlElement(ElementName = "description")]
        public virtual string Description { get; set; }

        /// <summary>
        ///     Determina como serão os casas de arredondamento do campo
        /// </summary>
        [XmlElement(ElementName = "formatType")]
        public virtual int FormatType { get; set; }

        /// <summary>
        ///     Determina se será usado virgula ou ponto para separar os decimais
        /// </summary>
        [XmlElement(ElementName = "comma")]
        public virtual bool UseComma { get; set; }

        /// <summary>
        ///     Determina se será usado separador de milhares
        /// </summary>
        [XmlElement(ElementName = "separator")]
        public virtual bool UseThousandsSeparator { get; set; }

        /// <summary>
        /// Método construtor da classe FormatField
        /// </summary>
        public FormatField()
        {

        }

        /// <summary>
        /// Método construtor da calsse FormatField
        /// </summary>
        /// <param name="name"> Nome do campo </param>
        /// <param name="descr"> Descrição do campo </param>
        /// <param name="formatType"> Tipo de formatação do campo </param>
        /// <param name="comma"> Se o campo deve utilizar virgula ou não </param>
        /// <param name="separator"> Se o campo deve utilizar separador de milhar ou não </param>
        public FormatField(string name, string descr, int formatType, bool comma, bool separator)
        {
            Name = name;
            Description = descr;
            FormatType = formatType;
            UseComma = comma;
            UseThousandsSeparator = separator;
        }
    }
}
