/*
 * Describes one export request for entry documents: id, name, request and finish dates, progress
 * percentage, status and type. RequestStatus and RequestType hold the enum values, while Status
 * and Type are read-only properties that turn them into Portuguese display texts. Each other
 * property just reads and writes its own private field.
 */
using JalvaTec.eForms.VO.Cold;
using System;
using System.Web;

namespace eMonitor.Models
{
    public class EntryDocumentsRequestModel
    {
        private long _requestId;
        private string _requestName;
        private DateTime _requestDate;
        private DateTime _finishDate;
        /// <summary>
        /// Backing field of RequestStatus, from which Status derives its text, so the two cannot
        /// disagree.
        /// </summary>
        private RequestStatus _requestStatus;
        private int _percentage;
        /// <summary>
        /// Backing field of RequestType, read by Type.
        /// </summary>
        private RequestType _requestType;

        public long RequestId
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        public string RequestName
        {
            get
            {
                return _requestName;
            }
            set
            {
                _requestName = value;
            }
        }

        public DateTime RequestDate
        {
            get
            {
                return _requestDate;
            }
            set
            {
                _requestDate = value;
            }
        }

        public DateTime FinishDate
        {
            get
            {
                return _finishDate;
            }
            set
            {
                _finishDate = value;
            }
        }

        public RequestStatus RequestStatus
        {
            get
            {
                return _requestStatus;
            }
            set
            {
                _requestStatus = value;
            }
        }

        /// <summary>
        /// Maps each listed status to its label. Any value not listed falls to the default and
        /// reads "Em processamento", the same as Processing, so a status added to the enum shows as
        /// processing until a case is added here.
        /// </summary>
        public string Status
        {
            get
            {
                switch (_requestStatus)
                {
                    case RequestStatus.Processing:
                        return "Em processamento";
                    case RequestStatus.Finished:
                        return "Finalizado";
                    case RequestStatus.Canceled:
                        return "Cancelado";
                    case RequestStatus.GeneratingEmail:
                        return "Gerando e-mail";
                    case RequestStatus.EmailSended:
                        return "Enviado";
                    case RequestStatus.ErrorSending:
                        return "Erro no envio";
                    case RequestStatus.ErrorRequest:
                        return "Erro na solicitação";
                    default:
                        return "Em processamento";
                }
            }
        }

        public int Percentage
        {
            get
            {
                return _percentage;
            }
            set
            {
                _percentage = value;
            }
        }

        public RequestType RequestType
        {
            get
            {
                return _requestType;
            }
            set
            {
                _requestType = value;
            }
        }

        /// <summary>
        /// CSV gives "CSV" and Email gives "E-mail"; every other RequestType value, including any
        /// added later, reads "Download".
        /// </summary>
        public string Type
        {
            get
            {
                switch (_requestType)
                {
                    case RequestType.CSV: return "CSV";
                    case RequestType.Email: return "E-mail";
                    default: return "Download";
                }
            }
        }
    }
}
