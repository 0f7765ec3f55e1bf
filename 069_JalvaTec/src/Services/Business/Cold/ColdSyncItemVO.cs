/*
 * Holds one cold-sync item as public mutable fields: document and log keys, related process ids,
 * event details, XML payloads and status codes.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

namespace JalvaTec.Services.Business.Cold
{
    public class ColdSyncItemVO : ICloneable
    {
        #region Propriedades

        public string DocumentKey;

        public long LogDocId;

        public long ProcessDataId;

        /// <summary>
        /// Starts as an empty list, so ids can be added without a null check unless the field is
        /// reassigned.
        /// </summary>
        public List<long> ProcessIds = new List<long>();

        public long EventId;

        public string EventIdAttribute;

        public string eXml;

        public string RetXML;

        public string XmlData;

        public string Path;

        public string ProcCancXML;

        public string ProcEventoXML;

        public EventEnum EventType = EventEnum.Unknown;

        public ColdSyncOperation OperationType = ColdSyncOperation.SendAuth;

        public short EventSequentialNumber;

        /// <summary>
        /// A new item starts as not inserted and not processed, with a send-auth operation.
        /// </summary>
        public ColdDocumentStatus ColdStatus = ColdDocumentStatus.NotInserted;

        public ColdSyncResult SyncResult = ColdSyncResult.NotProcessed;

        public JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum Status;

        public int cStat;

        #endregion
        #region Metodos

        public object Clone()
        {
            // CoreUtil.Clone decides how deeply the list and strings are copied.
            return CoreUtil.Clone(this);
        }

        #endregion
    }

}
