/*
 * Defines the XML contract for RECOPI request batches: a ListaSolicitacoes root in the
 * fazenda.sp.gov.br namespace that holds Solicitacao entries, each with paper items and an NF
 * block. The same types carry outgoing requests and the service's reply, which fills ControlCode
 * or the error fields. RecopiSendManager deserializes replies into them, and it also re-serializes
 * stored requests after stamping the error fields in. Validate runs from the root to each request
 * to each item and throws BusinessException at the first broken rule. Properties marked XmlIgnore
 * never travel in the XML and must be set in code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.Business.Recopi;

namespace JalvaTec.eForms.Services.Business.Recopi
{
    [XmlRoot(ElementName = "ListaSolicitacoes", Namespace = "http://www.fazenda.sp.gov.br/")]
    public class RecopiDTO
    {
        /// <summary>
        /// Starts with an empty Requests list so callers can add entries directly; Validate still
        /// rejects the batch while the list stays empty.
        /// </summary>
        public RecopiDTO()
        {
            this.Requests = new List<RecopiRequestDTO>();
        }

        /// <summary>
        /// JobId, RequestXml and ProcessStatus are XmlIgnore, so after deserialization they keep
        /// their defaults (0, null, the enum default), and Validate's JobId check fails unless a
        /// caller assigns JobId afterwards.
        /// </summary>
        [XmlIgnore]
        public long JobId { get; set; }
        [XmlIgnore]
        public string RequestXml { get; set; }
        [XmlIgnore]
        public RecopiStatusEnum ProcessStatus { get; set; }

        [XmlElement("Solicitacao")]
        public List<RecopiRequestDTO> Requests { get; set; }

        /// <summary>
        /// Nullable so an absent ErroGeralStatus element stays null rather than reading as 0; the
        /// sender treats both null and 0 as no batch-level error.
        /// </summary>
        [XmlElement("ErroGeralStatus")]
        public int? GeneralErrorStatus { get; set; }

        [XmlElement("ErroGeralDescricao")]
        public string GeneralErrorDescription { get; set; }

        public void Validate()
        {
            // Rule order is JobId of at least 1, then a non-empty request list, then each
            // request's own rules; the first failure stops the whole batch.
            if (JobId < 1) throw new BusinessException("Id do Job não informado ou não encontrado");
            if (Requests == null || Requests.Count == 0) throw new BusinessException("Nenhuma solicitação informada");
            foreach (var request in Requests)
            {
                request.Validate();
            }
        }
    }

    public class RecopiRequestDTO
    {
        [XmlElement("IdInterno")]
        public string InternalId { get; set; }

        [XmlElement("TipoOperacao")]
        public string TpOp { get; set; }

        [XmlElement("CNPJOrigem")]
        public string CNPJOrig { get; set; }

        [XmlElement("CNPJOrigemUF")]
        public string CNPJOrigUF { get; set; }

        [XmlElement("CNPJDestino")]
        public string CNPJDest { get; set; }

        [XmlElement("CNPJDestinoUF")]
        public string CNPJDestUF { get; set; }

        [XmlElement("CFOP")]
        public long CFOP { get; set; }

        [XmlArray("ListagemItens")]
        [XmlArrayItem("ItemPapel")]
        public List<RecopiRequestPaperItemDTO> RequestItems { get; set; }

        [XmlElement("NF")]
        public RecopiRequestNFDTO NF { get; set; }

        [XmlElement("ErroStatus")]
        public int? ErrorStatus { get; set; }

        [XmlElement("ErroDescricao")]
        public string ErrorDescription { get; set; }

        [XmlElement("CodigoControle")]
        public string ControlCode { get; set; }

        public void Validate()
        {
            // Checks stop at the first failure. InternalId, TpOp and both UFs reject null, empty
            // or whitespace, while the two CNPJ fields use IsNullOrEmpty, so a whitespace-only
            // CNPJ passes presence and is bounded only by length. Limits are 60 for InternalId and
            // TpOp, 14 for each CNPJ and 2 for each UF; CFOP and NF are not checked here.
            if (string.IsNullOrWhiteSpace(InternalId)) throw new BusinessException("Id Interno não informado");
            if (InternalId.Length > 60) throw new BusinessException("Id Interno excede o tamanho máximo de 60 caracteres suportados pela aplicação");

            if (string.IsNullOrWhiteSpace(TpOp)) throw new BusinessException("Requisição com Tipo da operação não informada");
            if (TpOp.Length > 60) throw new BusinessException("Tipo da operação excede o tamanho máximo de 60 caracteres suportados pela aplicação");

            if (string.IsNullOrEmpty(CNPJOrig)) throw new BusinessException("Requisição com CNPJ de origem não informado");
            if (CNPJOrig.Length > 14) throw new BusinessException("CNPJ de origem excede o tamanho máximo de 14 caracteres suportados pela aplicação");
            if (string.IsNullOrWhiteSpace(CNPJOrigUF)) throw new BusinessException("Requisição com a UF do CNPJ de origem não informada");
            if (CNPJOrigUF.Length > 2) throw new BusinessException("CNPJ de origem excede o tamanho máximo de 2 caracteres suportados pela aplicação");

            if (string.IsNullOrEmpty(CNPJDest)) throw new BusinessException("Requisição com CNPJ de destino não informado");
            if (CNPJDest.Length > 14) throw new BusinessException("CNPJ de destino excede o tamanho máximo de 14 caracteres suportados pela aplicação");
            if (string.IsNullOrWhiteSpace(CNPJDestUF)) throw new BusinessException("Requisição com a UF do CNPJ de destino não informada");
            if (CNPJDestUF.Length > 2) throw new BusinessException("UF do CNPJ de destino excede o tamanho máximo de 2 caracteres suportados pela aplicação");


            // At least one paper item is required, and each item is then validated in list order.
            if (RequestItems == null || RequestItems.Count == 0) throw new BusinessException("Nenhum item informado");
            foreach (var requestItem in RequestItems)
            {
                requestItem.Validate();
            }
        }

        /// <summary>
        /// Magic method to check if errorStatus is present in xml response
        /// </summary>
        public bool ShouldSerializeErrorStatus()
        {
            // XmlSerializer looks up ShouldSerialize plus the property name, so returning false
            // leaves the ErroStatus element out of the XML instead of writing an empty one.
            return this.ErrorStatus.HasValue;
        }

        /// <summary>
        /// Magic method to check if errorDescription is present in xml response
        /// </summary>
        public bool ShouldSerializeErrorDescription()
        {
            // A null, empty or whitespace-only description is omitted from the XML.
            return !string.IsNullOrWhiteSpace(this.ErrorDescription);
        }

        /// <summary>
        /// Magic method to check if controlCode is present in xml response
        /// </summary>
        public bool ShouldSerializeControlCode()
        {
            // CodigoControle is written only when it has visible text.
            return !string.IsNullOrWhiteSpace(this.ControlCode);
        }
    }

    public class RecopiRequestPaperItemDTO
    {
        [XmlElement("CodigoPapel")]
        public string Code { get; set; }

        [XmlElement("Quantidade")]
        public decimal Quantity { get; set; }

        public void Validate()
        {
            if (string.IsNullOrWhiteSpace(Code)) throw new BusinessException("Item da Requisição com CodigoPapel não informado");
            // Only a quantity of exactly zero is rejected here; a value such as 0.5 passes.
            if (Quantity == 0) throw new BusinessException("Item da Requisição com Quantidade inferior a 1");
        }
    }

    /// <summary>
    /// The three dates are stored as DateTime but exchanged as strings, and the string properties
    /// convert in both directions.
    /// </summary>
    public class RecopiRequestNFDTO
    {
        private DateTime _emissionDate;
        private DateTime _receiveDate;
        private DateTime _exitDate;


        [XmlElement("Numero")]
        public long Number { get; set; }

        [XmlElement("Serie")]
        public int Series { get; set; }

        [XmlElement("DataEmissao")]
        public string EmissionDate
        {
            // Formats with the invariant culture as two-digit day, two-digit month and four-digit
            // year separated by slashes; a date never set is written as DateTime.MinValue in that
            // pattern.
            get { return _emissionDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); }
            // ParseExact accepts only that exact pattern, so any other text, such as a
            // single-digit day or a time suffix, throws and fails the whole deserialization.
            set { _emissionDate = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture); }
        }

        [XmlElement("DataEntrada")]
        public string ReceiveDate
        {
            get { return _receiveDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); }
            set { _receiveDate = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture); }
        }

        [XmlElement("DataSaida")]
        public string ExitDate
        {
            get { return _exitDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); }
            set { _exitDate = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture); }
        }

        [XmlElement("Valor")]
        public decimal Value { get; set; }
    }
}
