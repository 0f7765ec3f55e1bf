using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe
{
    /// <summary>
    /// XmlSerializer only accepts these subclasses where a CTeDetEventoVO is declared if each is
    /// listed here; a new detEvento type that is not added fails to serialize.
    /// </summary>
    [XmlInclude(typeof(DetEventoCTeCancelamentoVO))]
    [XmlInclude(typeof(DetEventoCTeCCeVO))]
    [XmlInclude(typeof(DetEventoCTeRegMultimodalVO))]
    [XmlInclude(typeof(DetEventoCTeEvPrestDesacordoVO))]
    [XmlInclude(typeof(DetEventoCTeEvCancPrestDesacordoVO))]
    [XmlInclude(typeof(DetEventoCTeGTVCCeVO))]
    [XmlInclude(typeof(DetEventoCTeCEVO))]
    [XmlInclude(typeof(DetEventoCTeCancCEVO))]
    [XmlInclude(typeof(DetEventoCTeEvIECTeVO))]
    [XmlInclude(typeof(DetEventoCTeEvCancIECTeVO))]
    [XmlInclude(typeof(DetEventoCTeEvVincPgtoVO))]
    [XmlInclude(typeof(DetEventoCTeEvCancVincPgtoVO))]
    public class CTeDetEventoVO
    {
        /// <summary>
        /// Mantido para backward compatibility com o XmlSerializer de 4.0
        /// </summary>
        [XmlIgnore]
        public virtual string Kind { get { return "DetEvento"; } }
    }

    /// <summary>
    /// Cancels a failed-delivery event, so the payload needs both the CT-e protocol and the
    /// protocol of the failed-delivery event being cancelled.
    /// </summary>
    public class DetEventoCTeEvCancIECTeVO : CTeDetEventoVO
    {
        /// <summary>
        /// LineNumber and Line are XmlIgnore, so they carry only import bookkeeping and are never
        /// written to or read from the event XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        /// <summary>
        /// Line takes Order 0 so the validator visits it before versao at Order 1.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "4.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe400")]
        public string versao;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Grupo:evCancIECTe
        /// </summary>
        [XmlElement("evCancIECTe", Order = 0)]
        public CTeEvCancIECTeVO evCancIECTe;

    }


    /// <summary>
    /// Both protocol fields default to the empty string, which fails their fixed length of 15, so
    /// an event built without setting them is rejected rather than sent with a null.
    /// </summary>
    public class CTeEvCancIECTeVO
    {
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Descricao do Evento:Descrição do Evento                                 
        /// Group:evCancIECTe
        /// C | 1-1 | maior que 0 | menor que 44 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 44, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento do Insucesso de Entrega do CT-e";
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Protocolo de Autorização de Uso:Protocolo de autorização de uso da CT-e.   
        /// Group:evCancIECTe
        /// C | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = String.Empty;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Protocolo de Autorização de Uso do Insucesso:Protocolo de autorização de uso do insucesso de entrega da CT-e. 
        /// Group:evCancIECTe
        /// C | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtIE", Order = 4, Optional = false)]
        public string nProtIE = String.Empty;
    }

    /// <summary>
    /// detEvento:Informações do Evento.   
    /// </summary>
    public class DetEventoCTeEvCancPrestDesacordoVO : CTeDetEventoVO
    {
        /// <summary>
        /// As in the other detEvento types, these two fields are only for import tracking and never
        /// reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "4.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe400")]
        public string versao;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Grupo:evCancPrestDesacordo
        /// </summary>
        [XmlElement("evCancPrestDesacordo", Order = 0)]
        public CTeEvCancPrestDesacordoVO evCancPrestDesacordo;

    }
    /// <summary>
    /// descEvento is preset to the exact text the event needs and its MaxLenght of 46 bounds that
    /// text, so any change to the wording must still fit within 46.
    /// </summary>
    public class CTeEvCancPrestDesacordoVO
    {
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Descricao do Evento:Descrição do Evento                                 
        /// Group:evCancPrestDesacordo
        /// C | 1-1 | maior que 0 | menor que 46 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 46, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento Prestação do Serviço em Desacordo";
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Protocolo de Autorização de Uso:Protocolo de autorização de uso do evento da prestação em desacordo da CT-e.   
        /// Group:evCancPrestDesacordo
        /// C | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtEvPrestDes", Order = 3, Optional = false)]
        public string nProtEvPrestDes = String.Empty;
    }
    /// <summary>
    /// versao here goes through VerifyVersaoEventoCTe and not the 4.00 check used by the
    /// failed-delivery and disputed-service cancellations, even though its comment says to fix it
    /// at 4.00.
    /// </summary>
    public class DetEventoCTeEvCancVincPgtoVO : CTeDetEventoVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "4.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;
        /// <summary>
        /// 2016/03/16
        /// Version:3.0
        /// Grupo:evCancVincPgto
        /// </summary>
        [XmlElement("evCancVincPgto", Order = 0)]
        public CTeEvCancVincPgtoVO evCancVincPgto;

    }
    /// <summary>
    /// The validator runs in Order, not in declaration order, so descEvento at Order 2 is checked
    /// before nProt at 3 and nProtVincPgto at 4.
    /// </summary>
    public class CTeEvCancVincPgtoVO
    {
        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:2.0
        /// Protocolo de Autorização de Uso:Protocolo de autorização de uso da CT-e.  
        /// Group:evCancVincPgto
        /// N | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3)]
        public string nProt;

        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:3.0
        /// Protocolo de Autorização de Uso do Vínculo do Documento de Pagamento:Número do protocolo de autorização de uso do evento que vinculou o documento de pagamento a CT-e.  
        /// Group:evCancVincPgto
        /// N | 1-1 | Tamanho: 15 | xs:string
        /// </summary>    
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 4)]
        public string nProtVincPgto;

        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:2.0
        /// Descricao do Evento:Descrição do Evento  
        /// Group:evCancVincPgto
        /// N | 1-1 | maior que 0 | menor que 261 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 39, TagName = "descEvento", Order = 2)]
        public string descEvento = "Cancelamento da vinculação do pagamento";
    }
    /// <summary>
    /// Cancels a proof-of-delivery event and carries the CT-e protocol together with the protocol
    /// of the proof being cancelled.
    /// </summary>
    public class DetEventoCTeCancCEVO : CTeDetEventoVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "4.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Grupo:evCancCECTe
        /// </summary>
        [XmlElement("evCancCECTe", Order = 0)]
        public CTeEventoCancCEVO evCancCECTe;

    }
    public class CTeEventoCancCEVO
    {
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Descricao do Evento:Descrição do Evento                                 
        /// Group:evCancCECTe
        /// C | 1-1 | maior que 0 | menor que 57 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 57, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento do Comprovante de Entrega do CT-e";
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Protocolo de Autorização de Uso:Protocolo de autorização de uso da CT-e.        
        /// Group:evCancCECTe
        /// C | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = String.Empty;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Protocolo de Autorização de Uso:Protocolo de autorização de uso do Comprovante de Entrega da CT-e.        
        /// Group:evCancCECTe
        /// C | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtCE", Order = 4, Optional = false)]
        public string nProtCE = String.Empty;
    }
    /// <summary>
    /// Only this detEvento type creates its payload group in its initializer, so evCancCTe is never
    /// null on a new instance; the other detEvento types leave theirs null until it is assigned.
    /// </summary>
    public class DetEventoCTeCancelamentoVO : CTeDetEventoVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "3.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;

        /// <summary>
        /// 2016/03/09 XML - Schemas e Documentação
        /// Version:2.0
        /// Grupo:evCancCTe
        /// </summary>
        [XmlElement("evCancCTe", Order = 0)]
        public CTeEventoCancelamentoVO evCancCTe = new CTeEventoCancelamentoVO();

    }
    /// <summary>
    /// descEvento defaults to "Cancelamento", which has 12 characters and so fills MaxLenght 12
    /// exactly.
    /// </summary>
    public class CTeEventoCancelamentoVO
    {
        /// <summary>
        /// 2016/03/09 XML - Schemas e Documentação
        /// Version:2.0
        /// Descricao do Evento:Descrição do Evento  
        /// Group:infEvento::detEvento::evCancCTe
        /// N | 1-1 | maior que 0 | menor que 12 | xs:string
        /// Fixo 4.00 - Cancelamento
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 12, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento";

        /// <summary>
        /// 2016/03/09 XML - Schemas e Documentação
        /// Version:2.0
        /// Protocolo de Autorização de Uso:Protocolo de autorização de uso da CT-e  
        /// Group:evCancCTe
        /// N | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = String.Empty;

        /// <summary>
        /// 2016/03/09 XML - Schemas e Documentação
        /// Version:2.0
        /// Justificativa:Justificativa do cancelamento
        /// Group:evCancCTe
        /// N | 1-1 | min 15 | max 255 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 255, TagName = "xJust", Order = 4, Optional = false)]
        public string xJust = String.Empty;

    }

    /// <summary>
    /// A correction-letter event, whose payload carries a list of corrections and the fixed
    /// usage-conditions text.
    /// </summary>
    public class DetEventoCTeCCeVO : CTeDetEventoVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "3.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;
        /// <summary>
        /// 2016/03/10
        /// Version:2.0
        /// Grupo:evCCeCTe
        /// </summary>
        [XmlElement("evCCeCTe", Order = 0)]
        public CTeEventoCCeVO evCCeCTe;

    }
    /// <summary>
    /// infCorrecao is an untyped ArrayList; the XmlElement Type names infCorrecaoCCeCTe, so any
    /// item of another type cannot be serialized.
    /// </summary>
    public class CTeEventoCCeVO
    {
        /// <summary>
        /// 2016/03/16
        /// Version:2.0
        /// Descricao do Evento:Descrição do Evento  
        /// Group:evCCeCTe
        /// N | 1-1 | maior que 0 | menor que 261 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 17, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Carta de Correção";

        /// <summary>
        /// 2016/03/16
        /// Version:2.0
        /// Informações da Carta de Correção:Informações da Carta de Correção.
        /// Group:evCCeCTe
        /// 1-100
        /// </summary>
        [XmlElement(ElementName = "infCorrecao", Type = typeof(infCorrecaoCCeCTe))]
        public ArrayList infCorrecao = new ArrayList();

        /// <summary>
        /// 2016/04/23
        /// Version:2.0
        /// Condições de uso da CCe:Condições de uso da Carta de Correção.
        //  O texto abaixo deve ser utilizado para este
        //  campo em todos os casos que tratem de transporte
        //  de mercadorias/cargas.
        /// </summary>
        [XmlElement("xCondUso")]
        public string xCondUso = "A Carta de Correcao e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89: Fica permitida a utilizacao de carta de correcao, para regularizacao de erro ocorrido na emissao de documentos fiscais relativos a prestacao de servico de transporte, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da prestacao;II - a correcao de dados cadastrais que implique mudanca do emitente, tomador, remetente ou do destinatario;III - a data de emissao ou de saida.";

    }
    /// <summary>
    /// One correction entry, naming the group, the field and the new value; nroItemAlterado is the
    /// only optional field.
    /// </summary>
    public class infCorrecaoCCeCTe
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:2.0
        /// Grupo Alterado:Identificação do Grupo de informações alteradas.
        /// Preenchimento obrigatório de pelo menor uma tag, com no mínimo (1) um caracter e no máximo vinte (20) caracteres
        /// Example:autXML_total 
        /// Group:infCorrecao
        /// N | 1-1 | min 1 | max 20 | xs:string
        /// </summary>              
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "grupoAlterado", Order = 1, Optional = false)]
        public string grupoAlterado;

        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:2.0
        /// Campo Alterado:Identificação do campo/tag alterado
        /// Preenchimento obrigatório de pelo menor uma tag, com no mínimo (1) um caracter e no máximo vinte (20) caracteres
        /// Example:fone 
        /// Group:infCorrecao
        /// N | 1-1 | min 1 | max 20 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "campoAlterado", Order = 2, Optional = false)]
        public string campoAlterado;

        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:2.0
        /// Valor Alterado:Valor alterado
        /// Group:infCorrecao
        /// N | 1-1 | min 1 | max 500 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 500, TagName = "valorAlterado", Order = 3, Optional = false)]
        public string valorAlterado;

        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:2.0
        /// Número do item alterado sendo:
        //  - 1 para valores e descrições do serviço
        //  - 1 a 27 para valores e descrições de documentos do re-
        //  despacho/subcontratado
        //   - 28 para ordens de coleta associadas
        //   - 29 para valores e descrições do tomador do serviço
        /// Group:infCorrecao
        /// N | 0-1 | Tamanho: 1-99 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 99, TagName = "nroItemAlterado", Order = 4, Optional = true, MinValue = 1, MaxValue = 99)]
        public string nroItemAlterado;

    }
    /// <summary>
    /// A proof-of-delivery event; its payload group holds the receiver, the coordinates and the
    /// delivery hash.
    /// </summary>
    public class DetEventoCTeCEVO : CTeDetEventoVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "4.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Grupo:evCECTe
        /// </summary>
        [XmlElement("evCECTe", Order = 0)]
        public CTeEventoCEVO evCECTe;

    }


    /// <summary>
    /// Properties are validated by Order and not by how they are declared: descEvento 2, nProt 3,
    /// dhEntrega 4, then nDoc, xNome, latitude, longitude, hashEntrega and dhHashEntrega from 5 to
    /// 10.
    /// </summary>
    public class CTeEventoCEVO
    {
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Data e Hora de Realização do Evento:Data e hora de realização do evento.            
        /// Group:evCECTe
        /// C | 1-1 | Tamanho: 20 | xs:dateTime
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhEntrega", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhEntrega", Order = 4)]
        public string dhEntrega;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// CPF/CNPJ da Pessoa que Recebeu a Carga ou Procurador:CPF ou CNPJ da pessoa que recebeu a carga ou de seu procurador.            
        /// Group:evCECTe
        /// C | 1-1 | entre 1 e 20 (minimo 1 e maximo 20)| xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "nDoc", Order = 5, Optional = false)]
        public string nDoc;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Nome da Pessoa que Recebeu a Carga ou Procurador:Nome da pessoa que recebeu a carga ou de seu procurador.            
        /// Group:evCECTe
        /// C | 1-1 | entre 2 e 60 (minimo 2 e maximo 60)| xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xNome", Order = 6, Optional = false)]
        public string xNome;

        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Latitude:Valor da Latitude da coordenada geográfica do ponto de entrega das mercadorias do CT-e no formato DDD.dddddddd
        /// Suggested name:Latitude
        /// C | 1-1 | Tamanho: 1-14 | xs:decimal
        /// </summary>        
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "latitude", UniqueId = "latitude", CustomVerifyAction = "VerifyLatitude", Optional = true, Order = 7)]
        public string latitude;

        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Longitude:Valor da Longitude da coordenada geográfica do ponto de entrega das mercadorias do CT-e no formato DDD.dddddddd
        /// Suggested name:Longitude
        /// C | 1-1 | Tamanho: 1-14 | xs:decimal
        /// </summary>        
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "longitude", UniqueId = "longitude", CustomVerifyAction = "VerifyLongitude", Optional = true, Order = 8)]
        public string longitude;

        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Hash da Entrega:Hash composta pela chave da CTe (44 posições), "|", código do evento (5 posições), "|",
        //                           Número sequencial do evento (1 a 20 posições), "|", "ENTREGA", "|", CNPJ do emitente da CT-e (14 posições), "|"
        //                           CNPJ da transportadora que efetuou a entrega (14 posições), "|" e "1" - versão do hash(opcional).
        // Método sugerido para geração do hashEntrega:
        // Gerar sequência de caracteres com os conteúdos: chave da cte + '|' + '110180' + '|' + '1' + '|' + 'ENTREGA' + '|' + CNPJ do emitente da CT-e +
        // '|' + CNPJ da primeira transportadora que emitiu o MDF-e e não encerrou + '|' + '1'.
        // Exemplo: 35150647506270000134570010000090491004021580|110180|1|ENTREGA|89517792000170|76535764000143|1
        // Gerar o hash da sequência de caracteres gerada no formato SHA-1 e codificar o conteúdo em Base64.
        // Exemplo em Java: new sun.misc.BASE64Encoder().encode(com.sun.org.apache.xml.internal.security.algorithms.
        //                          implementations.IntegrityHmac.
        //                          IntegrityHmacSHA1.
        //                          hash("35150647506270000134570010000090491004021580|110180|1|EN
        //                                    TREGA|89517792000170|76535764000143|1".getBytes()))
        /// Suggested name:hashEntrega
        /// N | 1-1 | min 1 | max 100 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 100, TagName = "hashEntrega", Order = 9, Optional = true)]
        public string hashEntrega;

        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Data e Hora da geração do Hash da Entrega:Data e Hora da geração do Hash da entrega.            
        /// Group:evCECTe
        /// C | 1-1 | Tamanho: 20 | xs:dateTime
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dhHashEntrega", CustomVerifyAction = "VerifyDhEvento", UniqueId = "dhHashEntrega", Order = 10, Optional = true)]
        public string dhHashEntrega;

        /// <summary>
        /// Fixar em 41 caracteres.
        /// 2016/09/28
        /// Version:4.0
        /// Descricao do Evento:Descrição do Evento            
        /// Group:evCECTe
        /// C | 1-1 | Tamanho: 41 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 41, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Comprovante de Entrega do CT-e";

        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Número do protocolo de autorização:Número do protocolo de autorização de uso da CT-e na qual o comprovante de entrega está sendo emitido.            
        /// Group:evCECTe
        /// C | 1-1 | Tamanho: 15 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProt", Order = 3, Optional = false)]
        public string nProt = String.Empty;

        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Informações do Evento do Comprovante de Entrega:Informações do Evento do Comprovante de Entrega.            
        /// Group:evCECTe
        /// 1-1
        /// </summary>
        [XmlElement(ElementName = "infEntrega", Type = typeof(infEntregaCECTe))]
        public ArrayList infEntrega = new ArrayList();

    }

    /// <summary>
    /// chCTe is written under the XML element name chNFe and is validated as a 44-character key by
    /// VerifyDigitoChave.
    /// </summary>
    public class infEntregaCECTe
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// 2016/03/09 XML - Schemas e Documentação	
        /// Version:2.0
        /// Chave da CT-e:Chave da CT-e do documento que trata o evento.
        /// Robot Note: Tratamento especial pelo CustomSerializer
        /// Group:infCorrecao
        /// C | 1-1 | Tag sem namespace | Tamanho: 44 | Generic:TCDVerificadorCNPJRobot
        /// </summary>			
        [XmlElement("chNFe", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 44, MaxLenght = 44, TagName = "chNFe", UniqueId = "chNFe", Order = 1, CustomVerifyAction = "VerifyDigitoChave")]
        public string chCTe;

    }

    /// <summary>
    /// A cash-transport slip (GTV) event; its payload is a description plus a list of GTV entries.
    /// </summary>
    public class DetEventoCTeGTVCCeVO : CTeDetEventoVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "4.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Grupo:evGTV
        /// </summary>
        [XmlElement("evGTV", Order = 0)]
        public CTeEventoGTVVO evGTV;

    }
    /// <summary>
    /// Unlike the other payload groups, this one also carries LineNumber and Line, and here
    /// descEvento is validated at Order 1.
    /// </summary>
    public class CTeEventoGTVVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        /// <summary>
        /// Line takes Order 0 so it is checked before descEvento.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Descricao do Evento:Descrição do Evento                                 
        /// Group:evGTV
        /// C | 1-1 | maior que 0 | menor que 18 | xs:string
        /// </summary>        
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 18, TagName = "descEvento", Order = 1, Optional = false)]
        public string descEvento = "Informações da GTV";
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Informações da GTV:Informações da GTV.
        /// Group:evGTV
        /// 1-1000
        /// </summary>
        [XmlElement(ElementName = "infGTV", Type = typeof(infGTVCTe))]
        public ArrayList infGTV = new ArrayList();
    }
    /// <summary>
    /// The numeric fields are kept as strings and checked as int by the validator, which means the
    /// value has to parse as an int on top of passing its length limit.
    /// </summary>
    public class infGTVCTe
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        /// <summary>
        /// Line takes Order 0 so it comes before nDoc in validation order.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Número do Documento de Transporte:Número do Documento de Transporte.
        /// Group:infGTV
        /// N | 1-1 | Tamanho: 1-20 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 20, TagName = "nDoc", Order = 1, Optional = false)]
        public string nDoc;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Identificador do Documento:Identificador do documento de transporte.
        /// Group:infGTV
        /// N | 1-1 | Tamanho: 1-20 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 20, TagName = "id", Order = 2, Optional = false)]
        public string id;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Série:Série.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-3 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 3, TagName = "serie", Order = 3, Optional = true)]
        public string serie;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Subsérie:Subérie.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-3 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 3, TagName = "subserie", Order = 4, Optional = true)]
        public string subserie;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Data de Emissão da GTV:Data de emissão da GTV.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-10 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "dEmi", CustomVerifyAction = "VerifyDhEventoOnlyDate", UniqueId = "dEmi", Order = 5, Optional = false)]
        public string dEmi;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Número Inicial do CRT:Número inicial do CRT.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 6-20 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 1, TagName = "nDV", Order = 6, Optional = false)]
        public string nDV;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Quantidade de Volumes:Quantidade de volumes.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-4 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 4, TagName = "qCarga", Order = 7, Optional = false, MinValue = 1, MaxValue = 9999)]
        public string qCarga;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Número da Placa do Veículo:Número (Placa.) do Veículo.
        /// Group:evGTV
        /// C | Optional | Tamanho: 7 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 99, TagName = "placa", Order = 11, Optional = true)]
        public string placa;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Unidade da Federação do Veículo:Unidade da Federação do Veículo.
        /// Group:evGTV
        /// N | 0-1 | Tamanho: 2 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 2, TagName = "UF", Order = 12, Optional = true, MinValue = 1, MaxValue = 99)]
        public string UF;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// RNTRC do Proprietário:RNTRC do Proprietário.
        /// Group:evGTV
        /// C | Optional | Tamanho: 8 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 8, TagName = "RNTRC", Order = 13, Optional = true)]
        public string RNTRC;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Grupo de Informações sobre a Espécie da GTV:Grupo de informações sobre a espécie da GTV.
        /// Group:evGTV
        /// 1-2
        /// </summary>
        [XmlElement(ElementName = "infEspecie", Type = typeof(infEspecie))]
        public ArrayList infEspecie = new ArrayList();
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Informações do Remetente das Mercadorias:Informações do Rementente das Mercadorias.
        /// Group:evGTV
        /// 1-1
        /// </summary>
        [XmlElement(ElementName = "rem", Type = typeof(rem))]
        public ArrayList rem = new ArrayList();
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Informações do Destinatário das Mercadorias:Informações do Destinatário das Mercadorias.
        /// Group:evGTV
        /// 1-1
        /// </summary>
        [XmlElement(ElementName = "dest", Type = typeof(dest))]
        public ArrayList dest = new ArrayList();
    }
    /// <summary>
    /// tpEspecie is a single digit that has to lie between 1 and 4.
    /// </summary>
    public class infEspecie
    {
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Tipo de Especie:Espécie do documento de transporte.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 1, TagName = "tpEspecie", Order = 1, Optional = false, MinValue = 1, MaxValue = 4)]
        public string tpEspecie;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Valor da Especie:Valor da espécie do documento de transporte.
        /// Group:evGTV
        /// N | 0-1 | Tamanho: 1-3 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 99, TagName = "vEspecie", Order = 2, Optional = true)]
        public string vEspecie;

    }
    /// <summary>
    /// CNPJ and CPF are both marked required and share the UniqueId "CNPJ", and each runs through
    /// VerifyCNPJ using its own fixed length of 14 or 11.
    /// </summary>
    public class rem
    {
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// CNPJ do Remetente:CNPJ do Remetente.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-14 | Generic:TCDVerificadorCNPJRobot
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 14, MaxLenght = 14, TagName = "CNPJ", UniqueId = "CNPJ", CustomVerifyAction = "VerifyCNPJ", Order = 1, Optional = false)]
        public string CNPJ;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// CPF do Remetente:CPF do Remetente.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-11 | xs:integer
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 11, MaxLenght = 11, TagName = "CPF", UniqueId = "CNPJ", CustomVerifyAction = "VerifyCNPJ", Order = 2, Optional = false)]
        public string CPF;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// IE do Remetente:Inscrição Estadual do Remetente.
        /// Group:evGTV
        /// C | 0-1 | Tamanho: 2-14 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 99, TagName = "IE", Order = 3, Optional = true)]
        public string IE;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// UF do Remetente:Unidade da Federação do Remetente.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 2 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 2, TagName = "UF", Order = 4, Optional = false, MinValue = 1, MaxValue = 99)]
        public string UF;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Nome do Remetente:Nome do Remetente.
        /// Group:evGTV
        /// C | 1-1 | Tamanho: 2-60 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xNome", Order = 5, Optional = false)]
        public string xNome;
    }
    /// <summary>
    /// This type has the same layout as rem, except that UF here has no MinValue or MaxValue range.
    /// </summary>
    public class dest
    {
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// CNPJ do Destinatário:CNPJ do Destinatário.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-14 | Generic:TCDVerificadorCNPJRobot
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 14, MaxLenght = 14, TagName = "CNPJ", UniqueId = "CNPJ", CustomVerifyAction = "VerifyCNPJ", Order = 1, Optional = false)]
        public string CNPJ;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// CPF do Destinatario:CPF do Destinatário.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 1-11 | xs:integer
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 11, MaxLenght = 11, TagName = "CPF", UniqueId = "CNPJ", CustomVerifyAction = "VerifyCNPJ", Order = 2, Optional = false)]
        public string CPF;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// IE do Destinatario:Inscrição Estadual do Destinatário.
        /// Group:evGTV
        /// C | 0-1 | Tamanho: 2-14 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 99, TagName = "IE", Order = 3, Optional = true)]
        public string IE;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// UF do Destinatario:Unidade da Federação do Destinatário.
        /// Group:evGTV
        /// N | 1-1 | Tamanho: 2 | xs:string
        /// </summary>   
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 99, TagName = "UF", Order = 4, Optional = false)]
        public string UF;
        /// <summary>
        /// 2016/11/03
        /// Version:4.0
        /// Nome do Destinatario:Nome do Destinatário.
        /// Group:evGTV
        /// C | 1-1 | Tamanho: 2-60 | xs:string
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xNome", Order = 5, Optional = false)]
        public string xNome;
    }



    /// <summary>
    /// CTEEnvEvento
    /// </summary>
    [XmlRoot("eventoCTe")]
    public class CTeEventVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        /// <summary>
        /// Line takes Order 0 so it is checked before the versao attribute.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// 2016/03/08 - Schemas Documentação
        /// Version:2.0
        /// N:Versão do leiaute.
        /// group:eventoCTe
        /// Required:True
        /// Atribute Order:3
        /// </summary>		
        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;

        /// <summary>
        /// 2016/03/08
        /// Version:2.0
        /// Informações do evento:Informações do evento
        /// Group:eventoCTe
        /// N | 1-1
        /// </summary>
        [XmlElement("infEvento")]
        public CTeInfEventoVO infEvento;

        /// <summary>
        /// 2016/03/16 XML - Schemas e Documentação
        /// Version:2.0
        /// Dados Adicionais do evento:Informações de agrupamento de dados adicionais do evento
        /// Group:eventoCTe
        /// N | 0-1
        /// </summary>
        [XmlElement("dadosAdic")]
        public DadosAdicVO dadosAdic;

        /// <summary>
        /// 2016/03/10 XML - Schemas e Documentação
        /// Version:2.0
        /// Tempo Médio de Entrega em Horas:Tempo Médio de Entrega em Horas
        /// Group:evPrestDesacordo
        /// N | 1-1 | min 1 | max 3 | xs:string
        /// </summary>
        [XmlElement("tempoLimite")]
        public string tempoLimite;

    }



    /// <summary>
    /// A failed-delivery event; its versao check uses VerifyVersaoEventoCTe400, as the cancellation
    /// of this event does.
    /// </summary>
    public class DetEventoCTeEvIECTeVO : CTeDetEventoVO
    {
        /// <summary>
        /// These two fields are only for import tracking and never reach the XML.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;
        /// <summary>
        /// Line takes Order 0 so it is checked before versao.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;
        /// <summary>
        /// Fixar em "4.00"
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe400")]
        public string versao;
        /// <summary>
        /// 2016/09/28
        /// Version:4.0
        /// Grupo:evIECTe
        /// </summary>
        [XmlElement("evIECTe", Order = 0)]
        public CTeEvIECTeVO evIECTe;

    }


}
