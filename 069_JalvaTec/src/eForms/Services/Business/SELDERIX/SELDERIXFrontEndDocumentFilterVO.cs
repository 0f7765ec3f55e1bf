/*
 * Holds the criteria for filtering front-end documents: a user, a date span, a status, and several
 * numeric and text fields. All of them are plain get/set properties with no validation or
 * cross-checks, so nothing here makes sure BeginDate comes before EndDate.
 */
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class SELDERIXFrontEndDocumentFilterVO
    {
        public UserEntityDTO User { get; set; }
        /// <summary>
        /// Has no initializer, so an unset BeginDate reads as DateTime.MinValue, as does _endDate
        /// below.
        /// </summary>
        private DateTime _beginDate;
        public DateTime BeginDate
        {
            get
            {
                return _beginDate;
            }
            set
            {
                _beginDate = value;
            }
        }
        private DateTime _endDate;
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                _endDate = value;
            }
        }
        /// <summary>
        /// Left null until assigned, like User, so readers must handle a missing status.
        /// </summary>
        private SELDERIXFrontEndStatusVO _status;
        public SELDERIXFrontEndStatusVO Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        /// <summary>
        /// Starts at InitField.iNumberOpt rather than the int default, and Registro and
        /// RejectionCause share this starting value.
        /// </summary>
        private int _MKT = InitField.iNumberOpt;
        public int MKT
        {
            get
            {
                return _MKT;
            }
            set
            {
                _MKT = value;
            }
        }
        private int _registro = InitField.iNumberOpt;
        public int Registro
        {
            get
            {
                return _registro;
            }
            set
            {
                _registro = value;
            }
        }

        /// <summary>
        /// The range filter is kept as one unparsed string starting at InitField.iTextOpt, and
        /// SeriesRange does the same.
        /// </summary>
        private string _docNumberRange = InitField.iTextOpt;
        public string DocNumberRange
        {
            get
            {
                return _docNumberRange;
            }
            set
            {
                _docNumberRange = value;
            }
        }

        private string _seriesRange = InitField.iTextOpt;
        public string SeriesRange
        {
            get
            {
                return _seriesRange;
            }
            set
            {
                _seriesRange = value;
            }
        }

        private int _rejectionCause = InitField.iNumberOpt;
        public int RejectionCause
        {
            get
            {
                return _rejectionCause;
            }
            set
            {
                _rejectionCause = value;
            }
        }
    }
}
