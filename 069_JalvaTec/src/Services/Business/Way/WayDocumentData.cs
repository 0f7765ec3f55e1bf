/*
 * Holds the values of one document's configured way fields, one reusable WayInnerData per field,
 * keyed by field name. Group and Identify fields are also kept in a hash list in configuration
 * order. A caller clears the values, sets them from a document, reads them back, and asks for the
 * hash. GetWayHashCode joins the hash-list values into one string and returns that string's hash
 * code. Values persist until Clear is called.
 */
using System.Collections.Generic;
using System.Text;

using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Business.Way
{
    public class WayDocumentData
    {
        #region Fields

        private IDictionary<string, WayInnerData> _dictFieldName = new Dictionary<string, WayInnerData>();
        private List<WayInnerData> _hashList = new List<WayInnerData>();
        private StringBuilder _hashBuilder = new StringBuilder();
        private static readonly string DataNotFound = "Não existe informação no campo {0}. Sendo assim o índice não pode ser calculado";

        #endregion

        #region Constructors

        public WayDocumentData(WayConnectionVO wcvo)
        {
            foreach (TORRELIOWayFieldVO field in wcvo.WayFields)
            {
                WayInnerData wid = new WayInnerData(field);
                // If two fields share a name, the later one replaces the earlier in the
                // dictionary, but both can still be in the hash list.
                _dictFieldName[field.FieldName] = wid;
                if (field.FieldType == WayFieldType.Group || field.FieldType == WayFieldType.Identify)
                    _hashList.Add(wid);
            }
        }

        #endregion

        #region Methods

        public void SetFieldValue(string fieldName, string value)
        {
            WayInnerData wid;
            // Names that match no configured field are silently ignored.
            if (_dictFieldName.TryGetValue(fieldName, out wid))
                wid.Value = value;
        }

        public WayInnerData GetWayData(string fieldName)
        {
            WayInnerData wid;
            if (_dictFieldName.TryGetValue(fieldName, out wid))
                return wid;

            // Returns null for an unknown field name, so callers that dereference the result need
            // a configured name.
            return null;
        }

        public void Clear()
        {
            foreach (WayInnerData wid in _dictFieldName.Values)
                wid.Clear();
        }

        public int GetWayHashCode()
        {            
            // Reuses the builder; setting Length to zero empties it before each computation.
            _hashBuilder.Length = 0;
            foreach (WayInnerData wid in _hashList)
            {
                // Only null is rejected; an empty string from a String field still counts as a
                // value.
                if(wid.Value == null)
                    throw new BusinessException(string.Format(DataNotFound, wid.Field.FieldName));

                _hashBuilder.Append(wid.Value.ToString());
            }

            // Example: group value 10 and identify value "AB" build "10AB", whose string hash is
            // returned. With no group or identify fields, the empty string is hashed.
            return _hashBuilder.ToString().GetHashCode();
        }

        #endregion
    }
}
