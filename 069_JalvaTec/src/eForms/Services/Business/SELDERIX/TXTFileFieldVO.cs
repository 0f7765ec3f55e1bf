/*
 * Describes one field of a line-based text file: the line identifier and position that hold it, a
 * description, the rule its value must meet, a maximum length and a tag. The rejection managers
 * create these and group them under MappedRejectionVO codes.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class TXTFileFieldVO
    {
        private string _lineId;
        /// <summary>
        /// Position of the field within its line, as the managers pass it.
        /// </summary>
        private int _indexInLine;
        private string _description;
        /// <summary>
        /// Typed as object because the shown tables store a regex string, a List&lt;string&gt; of
        /// allowed values, or null here.
        /// </summary>
        private object _pattern;
        /// <summary>
        /// The tables pass -1 only together with a null pattern.
        /// </summary>
        private int _maxLength;
        private string _tag;

        /// <summary>
        /// Stores the arguments as given, with no validation.
        /// </summary>
        public TXTFileFieldVO(string lineId, int indexInLine, string description, object pattern, int maxLength, string tag)
        {
            _lineId = lineId;
            _indexInLine = indexInLine;
            _description = description;
            _pattern = pattern;
            _maxLength = maxLength;
            _tag = tag;
        }

        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        public string LineId
        {
            get { return _lineId; }
            set { _lineId = value; }
        }

        public int IndexInLine
        {
            get { return _indexInLine; }
            set { _indexInLine = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public object Pattern
        {
            get { return _pattern; }
            set { _pattern = value; }
        }
    }
}
