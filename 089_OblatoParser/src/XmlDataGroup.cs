/*
 * Pairs an empty Hashtable of values with a Position field that starts at -1.
 */
using System.Collections;

namespace Oblato.Parser
{
    class XmlDataGroup
    {
        public Hashtable htValues;
        public int Position;
        public XmlDataGroup()
        {
            htValues = new Hashtable();
            Position = -1;
        }
    }
}
