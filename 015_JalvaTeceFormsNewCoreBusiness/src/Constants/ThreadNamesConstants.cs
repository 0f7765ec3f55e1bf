namespace JalvaTec.eForms.New.Core.Business.Constants
{
    using System;

    /// <summary>
    /// Thread names are a short prefix followed by the job or executor id, so the same id gives the
    /// same name across restarts, for example job 42 in the normal queue gives "TN_J42".
    /// </summary>
    public static class ThreadNamesConstants
    {
        #region Job's constantes

        /// <summary>
        /// Nome da thread de MN inserida na queue 
        /// (Formulários NORMAIS)
        /// Jobs à inserir mensagem
        /// </summary>
        private const string _normalJobQueueInsertedInBatch = "TNL_J";

        /// <summary>
        /// Nome da thread de MN queue   (Formulários NORMAIS)
        /// </summary>
        private const string _normalJobQueue = "TN_J";

        /// <summary>
        /// Nome da thread de contingência queue (formulários de contingência)
        /// </summary>
        private const string _contingencyJobQueue = "TC_J";

        /// <summary>
        /// Nome da thread de SVC        (Formulários de SVC)
        /// </summary>
        private const string _svcCteJobQueue = "TSV_J";

        /// <summary>
        /// Nome da thread de SVC        (Formulários de SVC)
        /// Jobs à inserir mensagem
        /// </summary>
        private const string _svcCteJobQueueInsertedInALot = "TSL_J";

        /// <summary>
        /// Prefixes must stay distinct, and none may be another's prefix followed by digits, or
        /// names for different queues could collide.
        /// </summary>
        private const string _adeSendQueue = "TEA_J";
        private const string _adeConsultQueue = "TCA_J";
        private const string _adeReturnQueue = "TRA_J";

        /// <summary>
        /// This prefix takes an executor id, not a job id.
        /// </summary>
        private const string _connectorProcessDistributor = "CPD_E";
        #endregion

        #region Manager's constantes
        /// <summary>
        /// Manager thread names are fixed, without an id, so only one thread of each manager is
        /// expected per process.
        /// </summary>
        public const String SendPendingBatchManager = "GLP";
        public const String PrintControlManager = "GCI";
        public const String FormsBatchQueueManager = "GLF";
        public const String ADeStatusManager = "ASM";
        #endregion

        #region Métodos que retornam o nome das threads
        /// <summary>
        /// The long is appended in its current culture form with no separator, for example 7 gives
        /// "TNL_J7".
        /// </summary>
        public static string NormalJobQueueInsertedInBatch(long jobId)
        {
            return _normalJobQueueInsertedInBatch + jobId.ToString();
        }

        public static string NormalJobQueue(long jobId)
        {
            return _normalJobQueue + jobId.ToString();
        }

        public static string ContingencyJobQueue(long jobId)
        {
            return _contingencyJobQueue + jobId.ToString();
        }

        public static string SvcCteJobQueue(long jobId)
        {
            return _svcCteJobQueue + jobId.ToString();
        }

        public static string SvcCteJobQueueInsertedInBatch(long jobId)
        {
            return _svcCteJobQueueInsertedInALot + jobId.ToString();
        }

        public static string ADeSendQueue(long jobId)
        {
            return _adeSendQueue + jobId.ToString();
        }

        public static string ADeConsultQueue(long jobId)
        {
            return _adeConsultQueue + jobId.ToString();
        }

        public static string ADeReturnQueue(long jobId)
        {
            return _adeReturnQueue + jobId.ToString();
        }

        /// <summary>
        /// The id here identifies an executor, so it must not be mixed with job ids when looking
        /// threads up by name.
        /// </summary>
        public static string ConnectorProcessDistributor(long executorId)
        {
            return _connectorProcessDistributor + executorId.ToString();
        }
        #endregion
    }
}
