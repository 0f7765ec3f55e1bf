/*
 * Describes one pending print job: the process, connection and log-document ids, a numeric kind,
 * destination address, start time, integration file name, document key, an integrated flag, and
 * the integration settings that apply. LogServiceImpl.FindPrintedDocument uses LogDocID to match
 * jobs with printed documents and casts Kind to a document status.
 */
using System;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.Services.Business.Log
{
    public class PrintJobVO
    {
        private long   _processID   = 0;
        private long   _connectionID =0;
        private string _destAddress;
        private int    _kind        =0;
        private long   _logDocID    =0;
        /// <summary>
        /// Defaults to the local time at which the object is created.
        /// </summary>
        private DateTime _startDate = DateTime.Now;
        /// <summary>
        /// Starts as empty, so HasIntegration is false until a file name is set.
        /// </summary>
        private string _fileIntegration = string.Empty;
        private string _documentKey = string.Empty;
        private bool   _integrated = false;

        private AbstractIntegrationVO _integration;

        public long ProcessID
        {
            get { return _processID; }
            set { _processID = value; }
        }

        public long ConnectionID
        {
            get { return _connectionID; }
            set { _connectionID = value; }
        }

        public string DestAddress
        {
            get { return _destAddress; }
            set { _destAddress = value; }
        }

        /// <summary>
        /// LogServiceImpl casts this value to LogDocumentStatusEnum to pick the status and message
        /// it records.
        /// </summary>
        public int Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public long LogDocID
        {
            get { return _logDocID; }
            set { _logDocID = value; }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public string FileIntegration
        {
            get { return _fileIntegration; }
            set { _fileIntegration = value; }
        }

        /// <summary>
        /// True only when FileIntegration is neither null nor empty.
        /// </summary>
        public bool HasIntegration
        {
            get { return !string.IsNullOrEmpty(_fileIntegration); }
        }

        public string DocumentKey
        {
            get { return _documentKey; }
            set { _documentKey = value; }
        }

        public bool Integrated
        {
            get { return _integrated; }
            set { _integrated = value; }
        }
        
        /// <summary>
        /// Holds a reference to the settings object itself, so changes to it are visible to every
        /// job that shares it.
        /// </summary>
        public AbstractIntegrationVO Integration
        {
            get { return _integration; }
            set { _integration = value; }
        }

        /// <summary>
        /// The hash is LogDocID cast to int. In the default unchecked context, ids above
        /// int.MaxValue wrap around; for example, 4294967297 hashes to 1.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)_logDocID;
        }
    }
}
