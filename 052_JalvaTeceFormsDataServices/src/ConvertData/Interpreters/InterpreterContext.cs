/*
 * Holds the input as an array of line-id tokens and a cursor over it, so interpreters can read the
 * current, previous and next id and search above or below the cursor. The cursor starts at -1 and
 * Start resets it there, so the first NextToken lands on token zero. Node lines advance the cursor
 * once per node and store themselves in NodeCheck, which CountLine reads. Helpers queue
 * TransformErrors in Errors, and the node line forwards them to the engine and clears the list
 * after each check.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    public class InterpreterContext
    {        
        private string _strContext;
        private String[] _context;
        //Valor -1 é utilizado para dar o primeiro next, para chegar na linha zero
        private InterpreterNodeLine _nodeCheck;
        /// <summary>
        /// Zero-based index of the current token; callers add 1 to report a one-based line number.
        /// </summary>
        public int ActualLine
        {
            get
            {
                return _actual;
            }
        }
        private int _actual = -1;
        private List<TransformError> _errors = new List<TransformError>();

        public string StrContext
        {
            get { return _strContext; }
            set 
            { 
                _strContext = value;
                // Re-splits whenever the text is assigned; the cursor is not reset here, so call
                // Start before walking a new text from its first token.
                _context = _strContext.Split(TransformEngines.TxtToXml.AbstractTransformToXml.Separator);
            }
        }

        public InterpreterContext(string context)
        {
            this.StrContext = context;
        }

        public void Start()
        {
            _actual = -1;
        }

        /// <summary>
        /// At index zero there is no earlier token, so the sentinel "999999" is returned instead.
        /// </summary>
        public string Previous
        {
            get
            {
                if (_actual != 0)
                {
                    return _context[_actual - 1];
                }
                else 
                {
                    return "999999";
                }
            }
        }

        public string Next
        {
            get
            {
                if ((_actual + 1) < _context.Length)
                {
                    return _context[_actual + 1];
                }
                else 
                {
                    return "999999";
                }
            }
        }

        /// <summary>
        /// The bounds test uses _actual + 1, so the sentinel is also returned while the cursor sits
        /// on the last token.
        /// </summary>
        public string Actual
        {
            get
            {
                if ((_actual + 1) < _context.Length)
                {
                    return _context[_actual];
                }
                else 
                {
                    return "999999";
                }
            }
        }

        /// <summary>
        /// Advances first, then reports whether a token still follows the new position. With 3
        /// tokens: -1→0 gives true, 0→1 gives true, 1→2 gives false even though index 2 is a valid
        /// token.
        /// </summary>
        public bool NextToken()
        {
            _actual++;
            if ((_actual + 1) < _context.Length)
            {
                return true;
            }
            else 
            {
                return false;
            }
        }

        public InterpreterNodeLine NodeCheck
        {
            get { return _nodeCheck; }
            set { _nodeCheck = value; }
        }

        /// <summary>
        /// Looks up how many times id was added under the parent of the node now being checked; an
        /// absent key leaves 0. AddChild pads keys to four digits, so id must be in that form.
        /// </summary>
        public int CountLine(String id)
        {
            int occurrences = 0;
            if (_nodeCheck.Parent != null && _nodeCheck.Parent != null)
            {
                _nodeCheck.Parent.LineOccurences.TryGetValue(id, out occurrences);
            }
            return occurrences;
        }

        public List<TransformError> Errors
        {
            get
            {
                return _errors;
            }
        }

        /// <summary>
        /// True when any one of the items is found above the cursor.
        /// </summary>
        public bool HasAbove(IEnumerable<String> items)
        {
            return items.Any(HasAbove);
        }
        public bool HasAbove(String item)
        {
            // Scans from the token just before the cursor back to index 0, using exact string
            // equality.
            for (int i = this.ActualLine - 1; i> -1; i--)
            {
                if (_context[i].Equals(item))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Walks upward and gives up with false at the first token whose numeric value is below
        /// limit, so only the block of ids at or above limit next to the cursor is searched.
        /// </summary>
        public bool HasAbove(IEnumerable<String> items, int limit)
        {
            for (int i = this.ActualLine - 1; i > -1; i--)
            {
                if (Convert.ToInt32(_context[i].OnlyNumerics()) < limit)
                {
                    return false;
                }
                if (items.Contains(_context[i]))
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasBelow(IEnumerable<String> items)
        {
            return items.Any(HasBelow);
        }

        public bool HasBelow(String item)
        {
            for (int i = this.ActualLine + 1; i <= _context.Length - 1; i++)
            {
                if (_context[i].Equals(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans downward and stops with false at the first token whose numeric value exceeds
        /// limit; when groupID is given, reaching a token equal to groupID also ends the search.
        /// </summary>
        public bool HasBelow(String item, int limit, String groupID = null)
        {
            for (int i = this.ActualLine + 1; i <= _context.Length - 1; i++)
            {
                String canditate = _context[i];
                if (!String.IsNullOrWhiteSpace(groupID))
                {
                    if (Convert.ToInt32(canditate.OnlyNumerics()) > limit || canditate == groupID)
                    {
                        return false;
                    }
                }
                else
                {
                    if (Convert.ToInt32(canditate.OnlyNumerics()) > limit)
                    {
                        return false;
                    }
                }
                if (canditate.Equals(item))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
