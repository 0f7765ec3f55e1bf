/*
 * Holds one rejection status code with a group label and the text-file fields linked to that code.
 * The rejection managers build these and index them by the same code.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class MappedRejectionVO
    {
        private int _cStat;
        private string _group;
        private List<TXTFileFieldVO> _fields = new List<TXTFileFieldVO>();

        /// <summary>
        /// Copies each params element into the field list in the order given. Calling with no
        /// fields leaves the list empty, and an explicit null array would throw in the foreach.
        /// </summary>
        public MappedRejectionVO(int cStat, string group, params TXTFileFieldVO[] fields)
        {
            _cStat = cStat;
            _group = group;
            foreach (TXTFileFieldVO f in fields)
                _fields.Add(f);
        }

        public int CStat
        {
            get { return _cStat; }
            set { _cStat = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public List<TXTFileFieldVO> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
    }
}
