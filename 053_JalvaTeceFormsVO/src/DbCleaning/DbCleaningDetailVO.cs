/*
 * Holds one log message text with its timestamp and the two identifiers IdLogMsg and
 * IdLogLimpDocs.
 */
using System;

namespace JalvaTec.eForms.VO.DbCleaning
{
    public class DbCleaningDetailVO
    {
        public long IdLogMsg { get; set; }
        public long IdLogLimpDocs { get; set; }

        public DateTime HoraLog { get; set; }

        public string TxtMsg { get; set; }
    }
}
