using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalvaTec.eForms.New.Core.VO;
using System.Xml.Serialization;

using JalvaTec.eForms.New.Core.Business.Model.VO.Form;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Model.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary
{
    /// <summary>
    /// Form layout entity. Each linked entity has a nullable id column plus a long view of it.
    /// </summary>
    public class FormularyVO : Entity
    {

        /// <summary>
        /// -1 in the counts marks an unset value. RemoveBlankSpaces defaults to true.
        /// </summary>
        public FormularyVO()
        {
            this.NumberItemsFirstPageDuplexContingency = -1;
            this.NumberItemsFirstPageDuplex = -1;
            this.RemoveBlankSpaces = true;
            this.TotalPrint = -1;
            this.NumberItemsContingency = -1;
            this.Norder = -1;
            this.NumberItems = -1;
        }

        /// <summary>
        ///   ID do Job correspondente ao Formulario
        /// </summary>
        [XmlIgnore]
        public virtual TorrelioJobVO TorrelioJob { get; set; }
        public virtual long? TorrelioJobIdNullable { get; set; }
        public virtual long TorrelioJobId
        {
            // A missing link reads as 0.
            get { return (TorrelioJobIdNullable.HasValue) ? TorrelioJobIdNullable.Value : 0; }
            // Any value of 0 or below clears the link to null, so 0 and negative ids are never
            // stored. The sibling id properties below follow the same rule.
            set { TorrelioJobIdNullable = (value > 0) ? value : (long?)null; }
        }

        /// <summary>
        ///   Formulario Pai neste formulario caso esse formulario seja um formulario de documentos
        /// </summary>
        [XmlIgnore]
        public virtual FormularyVO ParentFormulary { get; set; }
        public virtual long? ParentFormularyIdNullable { get; set; }
        public virtual long ParentFormularyId
        {
            get { return (ParentFormularyIdNullable.HasValue) ? ParentFormularyIdNullable.Value : 0; }
            set { ParentFormularyIdNullable = (value > 0) ? value : (long?)null; }
        }

        public virtual String Path { get; set; }

        public virtual int NumberItems { get; set; }

        public virtual string InitialTag { get; set; }

        public virtual string FinalTag { get; set; }

        
        public virtual MapperVO Mapper { get; set; }
        public virtual long? MapperIdNullable { get; set; }
        public virtual long MapperId
        {
            get { return (MapperIdNullable.HasValue) ? MapperIdNullable.Value : 0; }
            set { MapperIdNullable = (value > 0) ? value : (long?)null; }
        }

        public virtual int Norder { get; set; }

        /// <summary>
        ///   Indica se este formulario é uma danfe
        /// </summary>
        public virtual bool IsDanfe { get; set; }

        /// <summary>
        ///   Texto cru do formulário
        /// </summary>
        public virtual String RawData { get; set; }

        public virtual PrinterVO Printer { get; set; }
        public virtual long? PrinterIdNullable { get; set; }
        public virtual long PrinterId
        {
            get { return (PrinterIdNullable.HasValue) ? PrinterIdNullable.Value : 0; }
            set { PrinterIdNullable = (value > 0) ? value : (long?)null; }
        }


        public virtual PrinterVO PrinterContingency { get; set; }
        public virtual long? PrinterContingencyIdNullable { get; set; }
        public virtual long PrinterContingencyId
        {
            get { return (PrinterContingencyIdNullable.HasValue) ? PrinterContingencyIdNullable.Value : 0; }
            set { PrinterContingencyIdNullable = (value > 0) ? value : (long?)null; }
        }

        public virtual String RawDataContingency { get; set; }

        public virtual int NumberItemsContingency { get; set; }

        /// <summary>
        ///   Texto a ser colocado nas rasuras do documento impresso
        /// </summary>
        public virtual String WaterMark { get; set; }

        /// <summary>
        ///   Total de impressões de corpos do DANFe
        /// </summary>
        public virtual int TotalPrint { get; set; }

        /// <summary>
        ///   Se o formulario será impresso com os espaços em brancos ( baseado em tag ) ou será compactado
        /// </summary>
        public virtual bool RemoveBlankSpaces { get; set; }

        /// <summary>
        ///   Output da Fria
        /// </summary>
        public virtual OutputConnectionVO ColdConnection { get; set; }
        public virtual long? ColdConnectionIdNullable { get; set; }
        public virtual long ColdConnectionId
        {
            get { return (ColdConnectionIdNullable.HasValue) ? ColdConnectionIdNullable.Value : 0; }
            set { ColdConnectionIdNullable = (value > 0) ? value : (long?)null; }
        }




        /// <summary>
        ///   Tag inicial de desenho das linhas da danfe
        /// </summary>
        public virtual string PjlFooterData { get; set; }

        /// <summary>
        ///   Tag final de desenho das linhas da danfe
        /// </summary>
        public virtual string PjlHeaderData { get; set; }

        /// <summary>
        /// Onde as escolhas da tela do eForms funcionarão em tempo de execução, se so contarão com o formulario "ItemIndex=0"
        /// </summary>
        public virtual bool RuntimeChoiced { get; set; }

        /// <summary>
        ///   Se o formulário será inserido na Fria
        /// </summary>
        public virtual bool InsertInCold { get; set; }

        /// <summary>
        /// Na configuração de duplex, indica a quantidade de itens impressos na primeira página
        /// -1: Indica que o seu relacionamento está levando em consideração os itens de quebra de página
        /// dos formulários "ItemIndex=0" da configuração.
        /// </summary>
        public virtual int NumberItemsFirstPageDuplex { get; set; }

        /// <summary>
        /// Controle do folder para reimpressão do laser em tha NT2013.003_v1.20.1
        /// </summary>
        public virtual string PathContingency { get; set; }

        /// <summary>
        /// Na configuração de duplex, indica a quantidade de itens impressos na primeira página DPEC
        /// -1: Indica que o seu relacionamento está levando em consideração os itens de quebra de página
        /// dos formulários "ItemIndex=0" da configuração.
        /// </summary>
        public virtual int NumberItemsFirstPageDuplexContingency { get; set; }

        /// <summary>
        /// Bool que indica se o formulário deve ser impresso ou não
        /// </summary>
        public virtual bool NotPrint { get; set; }

        /// <summary>
        /// Serializes again on every read and replaces AutomaticFields on every set.
        /// </summary>
        public virtual String AutomaticFieldsXmlConfig { get { return (SerializeHelper.Serialize(this.AutomaticFields, false)); } set { this.AutomaticFields = (AutomaticFieldsConfigXmlVO)SerializeHelper.Deserialize(value, typeof(AutomaticFieldsConfigXmlVO)); } }
        public virtual AutomaticFieldsConfigXmlVO AutomaticFields { get; set; }
    }
}
