using System;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.Services.Business.Log
{
    /// <summary>
    /// VO responsável por controlar os documentos impressos por meio do LogDoc.
    /// </summary>
    public class LogDocPrintedVO
    {
        /// <summary>
        /// Until they are set, the id and date hold the InitField sentinels and Printed is false. A
        /// new instance therefore means "not printed".
        /// </summary>
        private long _logDocId = InitField.iNumberOpt;
        private bool _printed = false;
        private DateTime _datePrinted = InitField.iDateOpt;

        /// <summary>
        /// Indicador de identificador do LogDoc
        /// </summary>
        public long LogDocId
        {
            get { return this._logDocId; }
            set { this._logDocId = value; }
        }

        /// <summary>
        /// Indicador que documento está impresso
        /// </summary>
        public bool Printed
        {
            get { return this._printed; }
            set { this._printed = value; }
        }

        /// <summary>
        /// Indicador de data que documento foi impresso
        /// </summary>
        public DateTime DatePrinted
        {
            get { return this._datePrinted; }
            set { this._datePrinted = value; }
        }
    }
}
