/*
 * Holds one queued way document: its XML payload, linked log document, way id, job, counter and
 * creation time.
 */
using System;
 
namespace JalvaTec.Services.Business.Way
{
    public class WayDocumentVO
    {
        #region Fields

        public long Id;

        public long LogDocId;

        public long WayId;

        public string XmlData;

        public DateTime CreateDate;

        public long JobId;

        public long Counter;

        #endregion
    }
}
