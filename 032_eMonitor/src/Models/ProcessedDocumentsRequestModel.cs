/*
 * Wraps one request row, with an explicit private field behind each settable property. It adds two
 * read-only text properties. Status turns the RequestStatus value into a Portuguese label, and
 * Type turns the RequestType value into Download, E-mail or CSV. Neither has a setter, so each is
 * recomputed from its enum on every read.
 */
using JalvaTec.eForms.VO.Cold;
using System;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class ProcessedDocumentsRequestModel
    {
        private long _requestId;
        private string _requestName;
        private DateTime _requestDate;
        /// <summary>
        /// FinishDate is a non-nullable DateTime, so a request that has not finished still carries
        /// a value: DateTime.MinValue unless the caller sets one.
        /// </summary>
        private DateTime _finishDate;
        private RequestStatus _requestStatus;
        /// <summary>
        /// A plain int with no range check here; nothing in this class limits it to 0 through 100.
        /// </summary>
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
        /// Any RequestStatus value not listed in the switch falls to the default and reads Em
        /// processamento, the same label as Processing.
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
            get { return _percentage; }
            set { _percentage = value; }
        }

        public RequestType RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }

        /// <summary>
        /// Any RequestType value not listed falls to the default, so it reads Download, the same as
        /// RequestType.Download.
        /// </summary>
        public string Type
        {
            get
            {
                switch (_requestType)
                {
                    case RequestType.Download:
                        return "Download";
                    case RequestType.Email:
                        return "E-mail";
                    case RequestType.CSV:
                        return "CSV";
                    default:
                        return "Download";
                }

            }
        }
    }
}
