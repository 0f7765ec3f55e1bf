using System;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    /// <summary>
    /// Classe que armazena as informações dos documentos referente ao Front-End da SELDERIX.
    /// </summary>
    public class SELDERIXFrontEndDocumentVO
    {
        /// <summary>
        /// Numeric fields start at InitField.iNumberOpt rather than the language default, so code
        /// that checks whether a value was assigned must compare against that constant.
        /// </summary>
        private long _id = InitField.iNumberOpt;
        /// <summary>
        /// Identificador único no banco da tabela de documentos do Front-End da SELDERIX.
        /// </summary>
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private long _processId = InitField.iNumberOpt;
        /// <summary>
        /// Identificador do processo referente no registro no banco.
        /// </summary>
        public long ProcessId
        {
            get { return _processId; }
            set { _processId = value; }
        }

        private long _originalProcessId = InitField.iNumberOpt;
        /// <summary>
        /// Identificador do processo original no banco.
        /// </summary>
        public long OriginalProcessId
        {
            get { return _originalProcessId; }
            set { _originalProcessId = value; }
        }

        private long _jobId = InitField.iNumberOpt;
        /// <summary>
        /// Identificador do job no qual o documento está.
        /// </summary>
        public long JobId
        {
            get { return _jobId; }
            set { _jobId = value; }
        }

        private long _threadJobId = InitField.iNumberOpt;
        /// <summary>
        /// Identificador da thread do job no qual o documento está.
        /// </summary>
        public long ThreadJobId
        {
            get { return _threadJobId; }
            set { _threadJobId = value; }
        }

        private string _documentNumber;
        /// <summary>
        /// Número do documente referente aos dados contidos nesta classe.
        /// </summary>
        public string DocumentNumber
        {
            get { return _documentNumber; }
            set { _documentNumber = value; }
        }

        private string _serie;
        /// <summary>
        /// Série do documente referente aos dados contidos nesta classe.
        /// </summary>
        public string Serie
        {
            get { return _serie; }
            set { _serie = value; }
        }

        /// <summary>
        /// No initializer, so an unset emission date is DateTime.MinValue; the service fills it
        /// from the document XML.
        /// </summary>
        private DateTime _emissionDate;
        /// <summary>
        /// Data de emissão do documento.
        /// </summary>
        public DateTime EmissionDate
        {
            get { return _emissionDate; }
            set { _emissionDate = value; }
        }

        private string _documentKey;
        /// <summary>
        /// Chave do documento referente aos dados contidos nesta classe.
        /// </summary>
        public string DocumentKey
        {
            get { return _documentKey; }
            set { _documentKey = value; }
        }

        /// <summary>
        /// The service fills this from the REG tag of the additional data with Int32.Parse, and
        /// skips the document when that tag is missing or not numeric.
        /// </summary>
        private int _registro = InitField.iNumberOpt;
        /// <summary>
        /// Propriedade do documente que indica o registro do mesmo.
        /// </summary>
        public int Registro
        {
            get { return _registro; }
            set { _registro = value; }
        }

        /// <summary>
        /// The service fills this from the CD tag and accepts only 1 to 9 characters, so the value
        /// always fits in an int: 999999999 is below Int32.MaxValue, 2147483647.
        /// </summary>
        private int _MKT = InitField.iNumberOpt;
        /// <summary>
        /// Propriedade do documente que indica o MKT do mesmo.
        /// </summary>
        public int MKT
        {
            get { return _MKT; }
            set { _MKT = value; }
        }

        /// <summary>
        /// Defaults to the local time at which the object is built; the service's builder never
        /// sets it, so documents it creates carry their construction time.
        /// </summary>
        private DateTime _returnDate = DateTime.Now;
        /// <summary>
        /// Data do retorno do documento do destinatário.
        /// </summary>
        public DateTime ReturnDate
        {
            get { return _returnDate; }
            set { _returnDate = value; }
        }

        /// <summary>
        /// Description is derived from this code through MessageFactory.NFe when the service builds
        /// the document, so the two must be changed together.
        /// </summary>
        private int _cStat = InitField.iNumberOpt;
        /// <summary>
        /// CStat do documento obtido no retorno.
        /// </summary>
        public int CStat
        {
            get { return _cStat; }
            set { _cStat = value; }
        }

        private string _description;
        /// <summary>
        /// Motivo do documento obtido no retorno.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// New documents start as Uncorrected; the service builds a new object on every insert or
        /// update, so updates also pass this default unless the caller sets Status.
        /// </summary>
        private SELDERIXFrontEndStatusVO _status = SELDERIXFrontEndStatusVO.Uncorrected;
        /// <summary>
        /// Indica qual o status do documento referente ao Front-End da SELDERIX.
        /// </summary>
        public SELDERIXFrontEndStatusVO Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
