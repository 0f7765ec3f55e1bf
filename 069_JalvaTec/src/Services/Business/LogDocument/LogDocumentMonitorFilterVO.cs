using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.Services.Business.LogDocument
{
    /// <summary>
    /// Criteria for the monitor query. The date setters normalise their values so that the range
    /// covers whole days.
    /// </summary>
    public class LogDocumentMonitorFilterVO
    {
        private long[] _jobs;
        private DateTime _beginDate;
        private DateTime _endDate;
        private LogDocumentStatusEnum _statusKind;
        private LogDocumentCorrectionStatusEnum _correctionStatusKind;
        /// <summary>
        /// Date filtering uses the processing date unless this is set.
        /// </summary>
        private bool _useEmissionDate = false;
        private string _CNPJRange = InitField.iTextOpt;
        private string _seriesRange = InitField.iTextOpt;
        private string _docNumberRange = InitField.iTextOpt;
        private bool _ignoreDateRange = false;
        private bool _justPendencies = false;
        private bool _currentStatus = false;

        public bool CurrentStatus
        {
            get { return _currentStatus; }
            set { _currentStatus = value; }
        }

        public bool JustPendencies
        {
            get { return _justPendencies; }
            set { _justPendencies = value; }
        }

        /// <summary>
        /// Data inicial do intervalo a ser selecionado na consulta
        /// </summary>
        public DateTime BeginDate
        {
            get { return _beginDate; }
            // Truncated to midnight. Any time on a day becomes 00:00:00 of that same day.
            set { _beginDate = value.Date; }
        }

        /// <summary>
        /// Lista de ids dos jobs (rotinas) que serão
        /// considerados na consulta.<br /><br />
        /// O tratamento do array para cada campo depende muito do status
        /// escolhido.<br />
        /// Por exemplo: caso o status seja "Em processamento", todos os jobs contidos
        /// no array serão considerados.
        /// Já caso o status seja "Processado", apenas o último job contido no
        /// array será considerado.<br />
        /// As regras estão sendo implementadas na estrutura One-For-Ever no SP_DOC_READ_MONITOR.
        /// </summary>
        public long[] Jobs
        {
            get { return _jobs; }
            set { _jobs = value; }
        }

        /// <summary>
        /// Data final do intervalo a ser selecionado na consulta
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            // Moved to 23:59:59 of the given day, so the last day is fully included. Fractions
            // within that final second are left out. Passing DateTime.MaxValue throws, because
            // AddDays(1) goes past the range. Until this is set it stays DateTime.MinValue.
            set { _endDate = value.Date.AddDays(1).AddSeconds(-1); }
        }

        /// <summary>
        /// Status que será considerado na consulta
        /// </summary>
        public LogDocumentStatusEnum StatusKind
        {
            get { return _statusKind; }
            set { _statusKind = value; }
        }

        /// <summary>
        /// Status da correção que será considerado na consulta
        /// </summary>
        public LogDocumentCorrectionStatusEnum CorrectionStatusKind
        {
            get { return _correctionStatusKind; }
            set { _correctionStatusKind = value; }
        }

        /// <summary>
        /// Range de CNPJs separados por vírgula que serão considerados na
        /// consulta.
        /// </summary>
        public string CNPJRange
        {
            get { return _CNPJRange; }
            set { _CNPJRange = value; }
        }

        /// <summary>
        /// Range de séries separados por vírgula que serão considerados na
        /// consulta
        /// </summary>
        public string SeriesRange
        {
            get { return _seriesRange; }
            set { _seriesRange = value; }
        }

        /// <summary>
        /// Range de números de documentos separados por vírgula
        /// que serão considerados na consulta
        /// </summary>
        public string DocNumberRange
        {
            get { return _docNumberRange; }
            set { _docNumberRange = value; }
        }
        public string Documentkey { get; set; }
        public string KeyList { get; set; }

        /// <summary>
        /// Flag para indicar se uma consulta avançada está sendo realizada
        /// </summary>
        public bool HasAdvancedFilter
        {
            get
            {
                // True when any of the three range strings differs from string.Empty. A null value
                // also counts as set.
                return (_docNumberRange != string.Empty ||
                        _CNPJRange != string.Empty ||
                        _seriesRange != string.Empty);
            }
        }

        /// <summary>
        /// Se a flag estiver ativa, as consultas irão considerar a data de cada
        /// documento. Do contrário, a data de processamento.
        /// Valor padrão está setado com "false".
        /// </summary>
        public bool UseEmissionDate
        {
            get { return _useEmissionDate; }
            set { _useEmissionDate = value; }
        }

        /// <summary>
        /// When true, the query is expected to skip BeginDate and EndDate. Nothing in this class
        /// enforces that.
        /// </summary>
        public bool IgnoreDateRange
        {
            get { return _ignoreDateRange; }
            set { _ignoreDateRange = value; }
        }
        public int DocumentReceivedId { get; set; }
        public int OperationType { get; set; }
        public string ERPControl { get; set; }
        public string Dest { get; set; }
        public string DocKey { get; set; }
        public double? StartingValue { get; set; }
        public double? EndingValue { get; set; }
        public string XPed { get; set; }
        public string DestName { get; set; }
        public int CorrectionType { get; set; }

        /// <summary>
        /// Sets All so that a new filter does not take the enum's zero value as its correction
        /// status.
        /// </summary>
        public LogDocumentMonitorFilterVO()
        {
            CorrectionStatusKind = LogDocumentCorrectionStatusEnum.All;
        }
    }
}
