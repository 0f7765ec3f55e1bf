/*
 * Bundles three StringBuilder buffers, each created empty in the constructor, so callers can
 * append to them at once.
 */
using System.Text;

namespace Oblato.Parser
{
    class XmlData
    {
        public StringBuilder sbAft;
        public StringBuilder sbBef;
        public StringBuilder sbAttribute;

        public XmlData()
        {
            sbAft = new StringBuilder();
            sbBef = new StringBuilder();
            sbAttribute = new StringBuilder();
        }
    }
}
