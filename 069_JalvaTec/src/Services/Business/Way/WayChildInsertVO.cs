/*
 * Holds one child row to insert: the way document, its master row id, its log document and cloned
 * field values.
 */
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Way
{
    public class WayChildInsertVO
    {
        #region Fields

        public long WayDocumentId;

        public long WayRowId;

        public long LogDocId;

        public List<WayInnerData> Fields;

        #endregion
    }
}
