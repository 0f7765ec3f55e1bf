/*
 * View model for one background request (download, CSV, e-mail or report) shown to the user. It
 * exposes its stored fields plus two read-only Portuguese labels derived from the status and type
 * enums. The labels are computed on every read, so they follow the current RequestStatus and
 * RequestType.
 */
using System;
using System.Web;
using JalvaTec.eForms.VO.Cold;

namespace JalvaTec.eForms.eColdWeb.Models
{
    public class RequestModel
    {
        private long _requestId;
        private string _requestName;
        private DateTime _requestDate;
        private DateTime _finishDate;
        private RequestStatus _requestStatus;
        private int _percentage;
        private RequestType _requestType;

        public long RequestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }

        public string RequestName
        {
            get { return _requestName; }
            set { _requestName = value; }
        }

        public DateTime RequestDate
        {
            get { return _requestDate; }
            set { _requestDate = value; }
        }

        public DateTime FinishDate
        {
            get { return _finishDate; }
            set { _finishDate = value; }
        }

        public RequestStatus RequestStatus
        {
            get { return _requestStatus; }
            set { _requestStatus = value; }
        }

        /// <summary>
        /// Seven statuses get their own label, and any other value shows as Em processamento.
        /// </summary>
        public string Status
        {
            get
            {
                switch (_requestStatus)
                {
                    case RequestStatus.Finished: return "Finalizado";
                    case RequestStatus.Canceled: return "Cancelado";
                    case RequestStatus.GeneratingEmail: return "Gerando e-mail";
                    case RequestStatus.EmailSended: return "Enviado";
                    case RequestStatus.ErrorSending: return "Erro no envio";
                    case RequestStatus.ErrorRequest: return "Erro na solicitação";
                    case RequestStatus.ErrorExcel: return "Erro no Excel";
                    default: return "Em processamento";
                }
            }
        }

        /// <summary>
        /// The percentage is stored exactly as given, with no range check.
        /// </summary>
        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        public RequestType RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }

        /// <summary>
        /// CSV, Email and Report have their own labels, and every other request type shows as
        /// Download.
        /// </summary>
        public string Type
        {
            get 
            {
                switch (_requestType)
                {
                    case RequestType.CSV:
                        return "CSV";

                    case RequestType.Email:
                        return "E-mail";

                    case RequestType.Report:
                        return "Relatório";

                    default:
                        return "Download";
                }
            }
        }
    }
}
