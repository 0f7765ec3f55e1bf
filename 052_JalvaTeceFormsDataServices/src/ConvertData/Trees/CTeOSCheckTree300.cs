/*
 * Supplies the fixed tables for a second check tree of the same shape. A static constructor fills
 * a child-to-parent map, an identity map of accepted identifiers, and a set of parent numbers
 * derived from the first map, all once before first use. The overridden properties return those
 * shared dictionaries, and GetInterpreter forwards identifiers to the CTeOSInterpreterFactory300
 * singleton. The tables differ from CTeCheckTree400 in both content and nesting.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
    /// <summary>
    /// Keeps its own static fields rather than sharing them with CTeCheckTree400. Both classes
    /// derive directly from AbstractCheckTree, so each has separate tables.
    /// </summary>
    public class CTeOSCheckTree300 : AbstractCheckTree
    {
        #region Static Members
        /// <summary>
        /// Child-to-parent map keyed by identifier string, with 0 marking the top. Suffixed keys
        /// carry a bare int parent.
        /// </summary>
        protected static IDictionary<string, int> _parentDefs;      

        /// <summary>
        /// Identity map of accepted identifiers. Unlike CTeCheckTree400 it has no plain "00000"
        /// key, though it keeps "00000C", "00000I" and "00000CI", which have no parent entry.
        /// </summary>
        private static IDictionary<string, string> _correctLines;

        /// <summary>
        /// Distinct parent numbers taken from _parentDefs, each mapped to itself, so a lookup tells
        /// whether a number has children.
        /// </summary>
        protected static IDictionary<int, int> _parentValues;

        /// <summary>
        /// Runs once before first use. _parentValues must be filled after _parentDefs because it
        /// reads that map's values.
        /// </summary>
        static CTeOSCheckTree300()
        {
            _parentDefs = new Dictionary<string, int>();
            _parentDefs["00001"] = 0;
            _parentDefs["10000"] = 0;
            _parentDefs["11000"] = 10000;
            _parentDefs["11100"] = 11000;
            _parentDefs["11110"] = 11100;
            _parentDefs["11200"] = 11100;
            _parentDefs["11300"] = 11000;
            _parentDefs["11340"] = 11300;
            _parentDefs["11350"] = 11300;
            _parentDefs["12000"] = 11000;
            _parentDefs["12010"] = 12000;
            _parentDefs["12500"] = 11000;
            _parentDefs["12510"] = 12500;
            _parentDefs["13000"] = 11000;
            _parentDefs["13110"] = 13000;
            _parentDefs["14000"] = 11000;
            _parentDefs["14100"] = 14000;
            _parentDefs["14120"] = 14000;
            _parentDefs["14145"] = 14000;
            _parentDefs["14190"] = 14000;
            _parentDefs["14200"] = 14000;
            _parentDefs["14210"] = 14000;
            _parentDefs["14300"] = 14000;
            _parentDefs["14400"] = 14000;
            _parentDefs["14500"] = 14000;
            _parentDefs["15000"] = 11000;
            _parentDefs["15100"] = 15000;
            _parentDefs["15110"] = 15100;
            _parentDefs["15200"] = 15000;
            _parentDefs["15300"] = 15000;
            _parentDefs["15400"] = 15000;
            // Nesting differs from CTeCheckTree400: here 16000 hangs under 15400 and 17000 under
            // 16000. Tracing "16400" gives 16200, 16000, 15400, 15000, 11000, 10000 and then 0.
            _parentDefs["16000"] = 15400;
            _parentDefs["16200"] = 16000;
            _parentDefs["16400"] = 16200;
            _parentDefs["17000"] = 16000;
            // 22000 and 23000 each head their own group directly under 15000, with their children
            // one level below.
            _parentDefs["22000"] = 15000;
            _parentDefs["22100"] = 22000;
            _parentDefs["22200"] = 22000;
            _parentDefs["22230"] = 22000;
            _parentDefs["22260"] = 22000;
            _parentDefs["23000"] = 15000;
            _parentDefs["23100"] = 23000;
            _parentDefs["23200"] = 23000;
            _parentDefs["24000"] = 11000;
            _parentDefs["25000"] = 11000;
            _parentDefs["25500"] = 11000;
            _parentDefs["26000"] = 11000;
            _parentDefs["50000"] = 11000;
            _parentDefs["50100"] = 50000;
            _parentDefs["50110"] = 50100;
            _parentDefs["50150"] = 50000;
            _parentDefs["50160"] = 50000;
            _parentDefs["50200"] = 50000;
            _parentDefs["50240"] = 50000;
            _parentDefs["50250"] = 50000;
            _parentDefs["50260"] = 50000;
            _parentDefs["50270"] = 50000;
            _parentDefs["50271"] = 50000;
            _parentDefs["50280"] = 50000;
            _parentDefs["50290"] = 50000;
            _parentDefs["61000"] = 11000;
            _parentDefs["61100"] = 61000;
            _parentDefs["61150"] = 61000;
            _parentDefs["61200"] = 61000;
            // The suffixed identifiers carry the same parents as in CTeCheckTree400; for example,
            // "50100C" and "50100CI" record 50000 as a bare number.
            _parentDefs["00010C"] = 0;
            _parentDefs["50000C"] = 0;
            _parentDefs["50100C"] = 50000;
            _parentDefs["50150C"] = 50000;
            _parentDefs["110000C"] = 0;
            _parentDefs["00010I"] = 0;
            _parentDefs["50000CI"] = 0;
            _parentDefs["50100CI"] = 50000;
            _parentDefs["50150CI"] = 50000;
            _parentDefs["110000CI"] = 0;


            // Filled through the indexer, so a repeated key would overwrite the earlier value
            // rather than throw.
            _correctLines = new Dictionary<string, string>();
            _correctLines["00001"] = "00001";
            _correctLines["10000"] = "10000";
            _correctLines["11000"] = "11000";
            _correctLines["11100"] = "11100";
            _correctLines["11110"] = "11110";
            _correctLines["11200"] = "11200";
            _correctLines["11300"] = "11300";
            _correctLines["11340"] = "11340";
            _correctLines["11350"] = "11350";
            _correctLines["12000"] = "12000";
            _correctLines["12010"] = "12010";
            _correctLines["12500"] = "12500";
            _correctLines["12510"] = "12510";
            _correctLines["13000"] = "13000";
            _correctLines["13110"] = "13110";
            _correctLines["14000"] = "14000";
            _correctLines["14100"] = "14100";
            _correctLines["14120"] = "14120";
            _correctLines["14145"] = "14145";
            _correctLines["14190"] = "14190";
            _correctLines["14200"] = "14200";
            _correctLines["14210"] = "14210";
            _correctLines["14300"] = "14300";
            _correctLines["14400"] = "14400";
            _correctLines["14500"] = "14500";
            _correctLines["15000"] = "15000";
            _correctLines["15100"] = "15100";
            _correctLines["15110"] = "15110";
            _correctLines["15200"] = "15200";
            _correctLines["15300"] = "15300";
            _correctLines["15400"] = "15400";
            _correctLines["16000"] = "16000";
            _correctLines["16200"] = "16200";
            _correctLines["16400"] = "16400";
            _correctLines["17000"] = "17000";
            _correctLines["22000"] = "22000";
            _correctLines["22100"] = "22100";
            _correctLines["22200"] = "22200";
            _correctLines["22230"] = "22230";
            _correctLines["22260"] = "22260";
            _correctLines["23000"] = "23000";
            _correctLines["23100"] = "23100";
            _correctLines["23200"] = "23200";
            _correctLines["24000"] = "24000";
            _correctLines["25000"] = "25000";
            _correctLines["25500"] = "25500";
            _correctLines["26000"] = "26000";
            _correctLines["50000"] = "50000";
            _correctLines["50100"] = "50100";
            _correctLines["50110"] = "50110";
            _correctLines["50150"] = "50150";
            _correctLines["50160"] = "50160";
            _correctLines["50200"] = "50200";
            _correctLines["50240"] = "50240";
            _correctLines["50250"] = "50250";
            _correctLines["50260"] = "50260";
            _correctLines["50270"] = "50270";
            _correctLines["50271"] = "50271";
            _correctLines["50280"] = "50280";
            _correctLines["50290"] = "50290";
            _correctLines["61000"] = "61000";
            _correctLines["61100"] = "61100";
            _correctLines["61150"] = "61150";
            _correctLines["61200"] = "61200";
            _correctLines["00000C"] = "00000C";
            _correctLines["00010C"] = "00010C";
            _correctLines["50000C"] = "50000C";
            _correctLines["50100C"] = "50100C";
            _correctLines["50150C"] = "50150C";
            _correctLines["110000C"] = "110000C";
            _correctLines["00000I"] = "00000I";
            _correctLines["00010I"] = "00010I";
            _correctLines["00000CI"] = "00000CI";
            _correctLines["50000CI"] = "50000CI";
            _correctLines["50100CI"] = "50100CI";
            _correctLines["50150CI"] = "50150CI";
            _correctLines["110000CI"] = "110000CI";

            _parentValues = new Dictionary<int, int>();
            // Adds each distinct parent once. For example, 50000, named by many children, gives a
            // single entry, and the order of Values does not matter.
            foreach (int f in _parentDefs.Values)
            {
                if (!_parentValues.ContainsKey(f))
                {
                    _parentValues[f] = f;
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes the identifier unchanged to the shared CTeOSInterpreterFactory300 singleton. What
        /// an unknown identifier yields depends on that factory.
        /// </summary>
        public override AbstractInterpreter GetInterpreter(string id)
        {
            return CTeOSInterpreterFactory300.Instance.GetInterpreter(id);
        }

        /// <summary>
        /// Returns the static dictionary itself, not a copy, so changes made through it affect
        /// every instance.
        /// </summary>
        public override IDictionary<string, int> ParentDefs
        {
            get
            {
                return _parentDefs;
            }
        }
        public override IDictionary<string, string> CorrectLines
        {
            get
            {
                return _correctLines;
            }
        }
        /// <summary>
        /// Built once in the static constructor and not refreshed if ParentDefs is changed
        /// afterwards.
        /// </summary>
        public override IDictionary<int, int> ParentValues
        {
            get
            {
                return _parentValues;
            }
        }
    }
}
