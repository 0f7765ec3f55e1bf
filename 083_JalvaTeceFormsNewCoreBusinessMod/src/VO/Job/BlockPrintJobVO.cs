using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    /// <summary>
    /// Classe que guarda as informações de um job para o bloqueio de impressão
    /// </summary>
    public class BlockPrintJobVO
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public BlockPrintJobVO()
        {

        }

        /// <summary>
        /// Tipo do job (Entrada ou Saída)
        /// </summary>
        public TorrelioJobTypeEnum JobType { get; set; }

        /// <summary>
        /// Id do job
        /// </summary>
        public long JobId { get; set; }

        /// <summary>
        /// Descrição do job
        /// </summary>
        public string JobName { get; set; }

        /// <summary>
        /// Indica se o job está ou não com o bloqueio de impressão do FSDA configurado
        /// </summary>
        public bool BlockPrintFSDA { get; set; }

        /// <summary>
        /// Status que será aplicado no campo PrintBlock da tabela TORRELIOJob
        /// </summary>
        public BlockPrintStatusEnum PrintStatus { get; set; }

        /// <summary>
        /// Execução enviar alerta
        /// </summary>
        public BlockPrintAlertStatusEnum BlockPrintFSDAAlert { get; set; }

        /// <summary>
        /// Connection de saída do job
        /// </summary>
        public OutputConnectionVO OutputConnection { get; set; }

        /// <summary>
        /// Retorna se o job está configurado com o bloqueio de impressão prioritário em padrão ou não
        /// </summary>
        public bool IsPrintBlocked()
        {
            // Only the PrintBlocked status counts here; BlockPrintFSDA and the alert status are
            // not consulted.
            return PrintStatus == BlockPrintStatusEnum.PrintBlocked;
        }
    }
}
