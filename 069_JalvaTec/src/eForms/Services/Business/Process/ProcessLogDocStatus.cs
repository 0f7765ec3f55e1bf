using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.Process
{
    /// <summary>
    /// Classe utilizada para atualizar status do LOG_DOCUMENT atraves do ENTRY_PROCESS.
    /// </summary>
    public class ProcessLogDocStatus
    {
        /// <summary>
        /// Pega ou seta o valor do processo
        /// </summary>        
        /// <value>Valor do processo</value>
        public long ProcessId { get; set; }

        /// <summary>
        /// Pega ou seta o valor do logdoc
        /// </summary>
        /// <value>Valor do logdoc</value>
        public long LogDocId { get; set; }

        /// <summary>
        /// Pega ou seta o valor do processdataid
        /// </summary>
        public long ProcessDataID { get; set; }

        /// <summary>
        /// Pega ou seta o valor do tipo do processador
        /// </summary>
        /// <value>Kind do Processador</value>
        public ProcessorEnum ProcessKind { get; set; }

        /// <summary>
        /// Pega ou seta o valor do status de processamento
        /// </summary>
        /// <value>Status do documento</value>
        public LogDocumentStatusEnum? LogDocumentStatusKind { get; set; }

        /// <summary>
        /// Pega ou seta o valor da data do status de processamento
        /// </summary>
        /// <value>Data do processamento</value>
        public System.DateTime StatusDate { get; set; }
    }
}
