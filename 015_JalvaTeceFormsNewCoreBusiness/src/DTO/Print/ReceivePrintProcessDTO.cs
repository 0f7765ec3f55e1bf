/*
 * Holds one print request received for processing: process, connection and log-document ids,
 * destination address, kind, start time, and optional integration data. Every property is a plain
 * field wrapper except HasIntegration, which is derived from FileIntegration. The hash code comes
 * from LogDocID alone. Defaults are chosen so that the string members read as empty rather than
 * null, the start time is the moment of creation and the integrated flag is false.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.Transferences;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using System;

namespace JalvaTec.eForms.New.Core.Business.DTO.Print
{
    public class ReceivePrintProcessDTO : IReceivePrintProcessDTO
    {
        private long _processID;
        public long ProcessID
        {
            get
            {
                return this._processID;
            }

            set
            {
                this._processID = value;
            }
        }

        private long _connectionID;
        public long ConnectionID
        {
            get
            {
                return this._connectionID;
            }

            set
            {
                this._connectionID = value;
            }
        }

        private string _destAddress;
        public string DestAddress
        {
            get
            {
                return this._destAddress;
            }

            set
            {
                this._destAddress = value;
            }
        }

        private int _kind;
        public int Kind
        {
            get
            {
                return this._kind;
            }
            set
            {
                this._kind = value;
            }
        }

        private long _logDocID;
        public long LogDocID
        {
            get
            {
                return this._logDocID;
            }
            set
            {
                this._logDocID = value;
            }
        }

        /// <summary>
        /// Initialized when the object is created, so a request that never sets it keeps its
        /// construction time.
        /// </summary>
        private DateTime _startDate = DateTime.Now;
        public DateTime StartDate
        {
            get
            {
                return this._startDate;
            }
            set
            {
                this._startDate = value;
            }
        }

        /// <summary>
        /// Defaults to empty rather than null. HasIntegration depends on this value.
        /// </summary>
        private string _fileIntegration = string.Empty;
        public string FileIntegration
        {
            get
            {
                return this._fileIntegration;
            }

            set
            {
                this._fileIntegration = value;
            }
        }

        /// <summary>
        /// Empty by default, so reading the key before it is assigned does not yield null.
        /// </summary>
        private string _documentKey = string.Empty;
        public string DocumentKey
        {
            get
            {
                return this._documentKey;
            }

            set
            {
                this._documentKey = value;
            }
        }

        private bool _integrated = false;
        public bool Integrated
        {
            get
            {
                return this._integrated;
            }

            set
            {
                this._integrated = value;
            }
        }

        /// <summary>
        /// Independent of FileIntegration. Setting this object does not change HasIntegration.
        /// </summary>
        private IntegrationVO _integration;
        public IntegrationVO Integration
        {
            get
            {
                return _integration;
            }
            set
            {
                _integration = value;
            }
        }

        /// <summary>
        /// True only when FileIntegration has text. An Integration object with an empty
        /// FileIntegration still reports false.
        /// </summary>
        public bool HasIntegration
        {
            get
            {
                return !string.IsNullOrEmpty(this.FileIntegration);
            }
        }

        /// <summary>
        /// LogDocID is cast to int, which in the default unchecked context keeps only its low 32
        /// bits. For example, 4294967297 hashes as 1, so distinct large ids can share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.LogDocID;
        }
    }
}
