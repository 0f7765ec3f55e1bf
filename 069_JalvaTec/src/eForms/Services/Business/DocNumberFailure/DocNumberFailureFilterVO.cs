using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.DocNumberFailure
{
    /// <summary>
    /// Classe para realizar a filtragem dos documentos com falha de numeração
    /// </summary>
    public class DocNumberFailureFilterVO
    {
        /// <summary>
        /// Serie do documento
        /// </summary>
        /// <value>The serie.</value>
        public int Serie { get; set; }

        /// <summary>
        /// CNPJ da empresa
        /// </summary>
        /// <value>The CNPJ.</value>
        public string CNPJ { get; set; }

        /// <summary>
        /// Status do documento
        /// </summary>
        /// <value>The document status.</value>
        public VO.DocNumberFailure.DocNumberFailureStatusEnum DocumentStatus { get; set; }

        /// <summary>
        /// Número da falha de numeração inicial
        /// </summary>
        /// <value>The document number start.</value>
        public int DocumentNumberStart { get; set; }

        /// <summary>
        /// Número da falha de numeração final
        /// </summary>
        /// <value>The document number end.</value>
        public int DocumentNumberEnd { get; set; }

        /// <summary>
        /// Data inicial da falha de numeração
        /// </summary>
        /// <value>The start date.</value>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Data final da falha de numeração
        /// </summary>
        /// <value>The end date.</value>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Página corrente
        /// </summary>
        /// <value>The current page.</value>
        public int CurrentPage { get; set; }

        /// <summary>
        /// Tamanho da página
        /// </summary>
        /// <value>The size of the page.</value>
        public int PageSize { get; set; }

        /// <summary>
        /// Lista com a ordenação
        /// </summary>
        /// <value>The list sorting.</value>
        public Dictionary<string, string> ListSorting { get; set; }

        /// <summary>
        /// IDs dos documentos com falha de numeração
        /// </summary>
        /// <value>The document ids.</value>
        public long[] DocumentIds { get; set; }

        /// <summary>
        /// Define se os documentos rejeitados devem estar desativados
        /// </summary>
        /// <value><c>true</c> if [disable rejected documents]; otherwise, <c>false</c>.</value>
        public bool DisableRejectedDocuments { get; set; }
    }
}
