/*
 * Holds the fixed line-identifier tables for one check tree, plus the interpreter lookup that goes
 * with them. A static constructor fills three dictionaries once, before the class is first used.
 * The first maps each child line to its parent number. The second is an identity map of accepted
 * identifiers. The third is a set of parent numbers derived from the first map. The overridden
 * properties expose these shared dictionaries through the AbstractCheckTree members, and
 * GetInterpreter forwards an identifier to the CTeInterpreterFactory400 singleton.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
    /// <summary>
    /// Carries no instance state: every instance returns the same static tables, so it does not
    /// matter which instance a caller holds.
    /// </summary>
    public class CTeCheckTree400 : AbstractCheckTree
    {
        #region Static Members
        /// <summary>
        /// Maps each line identifier to the number of its parent line, with 0 for lines at the top.
        /// Keys are strings and may carry letter suffixes, while parents are plain ints, so a
        /// suffix never appears on the parent side. Walking upward means turning the parent number
        /// back into a key string, e.g. 14462 becomes "14462".
        /// </summary>
        protected static IDictionary<string, int> _parentDefs;      

        /// <summary>
        /// Maps each accepted identifier to itself, so it works as a membership lookup rather than
        /// a translation. It also holds keys with no entry in _parentDefs, such as "00000",
        /// "14495", "14496", "14497" and "14500" to "14502". Being accepted here therefore does not
        /// mean a parent is defined.
        /// </summary>
        private static IDictionary<string, string> _correctLines;

        /// <summary>
        /// Holds every number that some identifier names as its parent, stored as both key and
        /// value. It tells whether a number has children without scanning _parentDefs. Because it
        /// is derived, it only matches _parentDefs as that map stood when the static constructor
        /// ran.
        /// </summary>
        protected static IDictionary<int, int> _parentValues;

        /// <summary>
        /// Runs once, before the first access to the class, so all three tables are filled before
        /// any instance or property reads them. The order matters: _parentValues is computed from
        /// the values of _parentDefs and must be built after it.
        /// </summary>
        static CTeCheckTree400()
        {
            _parentDefs = new Dictionary<string, int>();
            // Lines whose parent is 0 sit at the top of the tree, and 0 also becomes a key of
            // _parentValues.
            _parentDefs["00001"] = 0;
            _parentDefs["10000"] = 0;
            // Most numbered lines descend from 11000, which itself hangs under 10000; 30000 is the
            // other direct child of 10000.
            _parentDefs["11000"] = 10000;
            _parentDefs["11100"] = 11000;
            _parentDefs["11110"] = 11100;
            _parentDefs["11120"] = 11100;
            _parentDefs["11121"] = 11120;
            _parentDefs["11200"] = 11100;
            _parentDefs["11210"] = 11100;
            _parentDefs["11211"] = 11210;
            _parentDefs["11220"] = 11100;
            _parentDefs["11300"] = 11000;
            _parentDefs["11310"] = 11300;
            _parentDefs["11311"] = 11310;
            _parentDefs["11320"] = 11300;
            _parentDefs["11321"] = 11320;
            _parentDefs["11322"] = 11320;
            _parentDefs["11323"] = 11320;
            _parentDefs["11327"] = 11320;
            _parentDefs["11328"] = 11320;
            _parentDefs["11329"] = 11320;
            _parentDefs["11340"] = 11300;
            _parentDefs["11350"] = 11300;
            _parentDefs["12000"] = 11000;
            _parentDefs["12010"] = 12000;
            _parentDefs["12100"] = 11000;
            _parentDefs["12110"] = 12100;
            _parentDefs["12200"] = 11000;
            _parentDefs["12210"] = 12200;
            _parentDefs["12300"] = 11000;
            _parentDefs["12310"] = 12300;
            _parentDefs["12400"] = 11000;
            _parentDefs["12410"] = 12400;
            _parentDefs["13000"] = 11000;
            _parentDefs["13110"] = 13000;
            _parentDefs["14000"] = 11000;
            _parentDefs["14100"] = 14000;
            _parentDefs["14120"] = 14000;
            _parentDefs["14145"] = 14000;
            _parentDefs["14160"] = 14000;
            _parentDefs["14190"] = 14000;
            _parentDefs["14200"] = 14000;
            _parentDefs["14210"] = 14000;
            _parentDefs["14220"] = 14000;
            _parentDefs["14300"] = 14000;
            _parentDefs["14305"] = 14000;
            _parentDefs["14400"] = 14000;
            _parentDefs["14450"] = 14000;
            _parentDefs["14460"] = 14450;
            _parentDefs["14462"] = 14460;
            // Chains can run several levels. Tracing "14464" gives 14462, 14460, 14450, 14000,
            // 11000, 10000 and then 0, so seven parent lookups reach the top.
            _parentDefs["14464"] = 14462;
            _parentDefs["14466"] = 14462;
            _parentDefs["14468"] = 14462;
            _parentDefs["14470"] = 14460;
            _parentDefs["14472"] = 14470;
            _parentDefs["14474"] = 14470;
            _parentDefs["14476"] = 14470;
            _parentDefs["14478"] = 14460;
            _parentDefs["14480"] = 14460;
            _parentDefs["14482"] = 14480;
            _parentDefs["14484"] = 14480;
            _parentDefs["14486"] = 14480;
            _parentDefs["14488"] = 14480;
            _parentDefs["14490"] = 14460;
            _parentDefs["14505"] = 14460;
            _parentDefs["14510"] = 14450;
            _parentDefs["14900"] = 11000;
            _parentDefs["15000"] = 11000;
            _parentDefs["15100"] = 15000;
            _parentDefs["15110"] = 15100;
            _parentDefs["15200"] = 15000;
            _parentDefs["15210"] = 15200;
            _parentDefs["15212"] = 15210;
            _parentDefs["15214"] = 15212;
            _parentDefs["15216"] = 15212;
            _parentDefs["15218"] = 15216;
            _parentDefs["15220"] = 15210;
            _parentDefs["15222"] = 15220;
            _parentDefs["15240"] = 15200;
            _parentDefs["15242"] = 15240;
            _parentDefs["15244"] = 15242;
            _parentDefs["15246"] = 15242;
            _parentDefs["15248"] = 15246;
            _parentDefs["15250"] = 15240;
            _parentDefs["15252"] = 15250;
            _parentDefs["15270"] = 15200;
            _parentDefs["15272"] = 15270;
            _parentDefs["15274"] = 15272;
            _parentDefs["15276"] = 15272;
            _parentDefs["15278"] = 15276;
            _parentDefs["15280"] = 15270;
            _parentDefs["15282"] = 15280;
            _parentDefs["15290"] = 15200;
            _parentDefs["15300"] = 15000;
            _parentDefs["15310"] = 15300;
            _parentDefs["15320"] = 15310;
            _parentDefs["15321"] = 15320;
            _parentDefs["15322"] = 15320;
            _parentDefs["15900"] = 15000;
            // Here 15900 is itself a child of 15000, and the groups from 16000 to 20500 hang
            // beneath it. That puts them one level deeper than the 22000 group, which hangs
            // directly under 15000.
            _parentDefs["16000"] = 15900;
            _parentDefs["16200"] = 16000;
            _parentDefs["16210"] = 16200;
            _parentDefs["17000"] = 15900;
            _parentDefs["17100"] = 17000;
            _parentDefs["17110"] = 17100;
            _parentDefs["17200"] = 17000;
            _parentDefs["17300"] = 17000;
            _parentDefs["17310"] = 17300;
            _parentDefs["18000"] = 15900;
            _parentDefs["18050"] = 18000;
            _parentDefs["18100"] = 18000;
            _parentDefs["18110"] = 18100;
            _parentDefs["18120"] = 18100;
            _parentDefs["18123"] = 18120;
            _parentDefs["18126"] = 18120;
            _parentDefs["19000"] = 15900;
            _parentDefs["19100"] = 19000;
            _parentDefs["19110"] = 19100;
            _parentDefs["19111"] = 19110;
            _parentDefs["20000"] = 15900;
            _parentDefs["20500"] = 15900;
            _parentDefs["20510"] = 20500;
            _parentDefs["22000"] = 15000;
            _parentDefs["22050"] = 15000;
            _parentDefs["22052"] = 22050;
            _parentDefs["22056"] = 22050;
            _parentDefs["22100"] = 15000;
            _parentDefs["22200"] = 15000;
            _parentDefs["22300"] = 15000;
            _parentDefs["22310"] = 22300;
            // Entry order is irrelevant because lookups go by key, so this entry, listed after
            // 22310, still resolves to 22100.
            _parentDefs["22120"] = 22100;
            _parentDefs["23000"] = 11000;
            _parentDefs["25500"] = 11000;
            _parentDefs["26000"] = 11000;
            _parentDefs["30000"] = 10000;
            _parentDefs["50000"] = 11000;
            _parentDefs["50100"] = 50000;
            _parentDefs["50110"] = 50100;
            _parentDefs["50150"] = 50000;
            _parentDefs["50160"] = 50000;
            _parentDefs["50200"] = 50000;
            _parentDefs["50210"] = 50000;
            _parentDefs["50240"] = 50000;
            _parentDefs["50250"] = 50000;
            _parentDefs["50260"] = 50000;
            _parentDefs["50270"] = 50000;
            _parentDefs["50271"] = 50000;
            _parentDefs["50280"] = 50000;
            _parentDefs["50290"] = 50000;
            _parentDefs["50295"] = 50000;
            _parentDefs["61000"] = 11000;
            _parentDefs["61100"] = 61000;
            _parentDefs["61150"] = 61000;
            _parentDefs["61200"] = 61000;
            // Suffixed keys such as "00010C" or "50100CI" are strings distinct from their plain
            // forms. Each suffix variant needs its own entry, and a lookup of "50100C" never falls
            // back to "50100".
            _parentDefs["00010C"] = 0;
            _parentDefs["50000C"] = 0;
            // The parent stays a bare number: "50100C" and "50100CI" both record 50000, the same
            // parent as the plain "50100" entry.
            _parentDefs["50100C"] = 50000;
            _parentDefs["50150C"] = 50000;
            // Key length is not fixed: this key has six digits before its suffix, one more than
            // the plain identifiers.
            _parentDefs["110000C"] = 0;
            _parentDefs["00010I"] = 0;
            _parentDefs["50000CI"] = 0;
            _parentDefs["50100CI"] = 50000;
            _parentDefs["50150CI"] = 50000;
            _parentDefs["110000CI"] = 0;

            // Filled through the indexer, so a repeated key would overwrite the earlier value
            // rather than throw.
            _correctLines = new Dictionary<string, string>();
            _correctLines["00000"] = "00000";
            _correctLines["00001"] = "00001";
            _correctLines["10000"] = "10000";
            _correctLines["11000"] = "11000";
            _correctLines["11100"] = "11100";
            _correctLines["11110"] = "11110";
            _correctLines["11120"] = "11120";
            _correctLines["11121"] = "11121";
            _correctLines["11200"] = "11200";
            _correctLines["11210"] = "11210";
            _correctLines["11211"] = "11211";
            _correctLines["11220"] = "11220";
            _correctLines["11300"] = "11300";
            _correctLines["11310"] = "11310";
            _correctLines["11311"] = "11311";
            _correctLines["11320"] = "11320";
            _correctLines["11321"] = "11321";
            _correctLines["11322"] = "11322";
            _correctLines["11323"] = "11323";
            _correctLines["11327"] = "11327";
            _correctLines["11328"] = "11328";
            _correctLines["11329"] = "11329";
            _correctLines["11340"] = "11340";
            _correctLines["11350"] = "11350";
            _correctLines["12000"] = "12000";
            _correctLines["12010"] = "12010";
            _correctLines["12100"] = "12100";
            _correctLines["12110"] = "12110";
            _correctLines["12200"] = "12200";
            _correctLines["12210"] = "12210";
            _correctLines["12300"] = "12300";
            _correctLines["12310"] = "12310";
            _correctLines["12400"] = "12400";
            _correctLines["12410"] = "12410";
            _correctLines["13000"] = "13000";
            _correctLines["13110"] = "13110";
            _correctLines["14000"] = "14000";
            _correctLines["14100"] = "14100";
            _correctLines["14120"] = "14120";
            _correctLines["14145"] = "14145";
            _correctLines["14160"] = "14160";
            _correctLines["14190"] = "14190";
            _correctLines["14200"] = "14200";
            _correctLines["14210"] = "14210";
            _correctLines["14220"] = "14220";
            _correctLines["14300"] = "14300";
            _correctLines["14305"] = "14305";
            _correctLines["14400"] = "14400";
            _correctLines["14450"] = "14450";
            _correctLines["14460"] = "14460";
            _correctLines["14462"] = "14462";
            _correctLines["14464"] = "14464";
            _correctLines["14466"] = "14466";
            _correctLines["14468"] = "14468";
            _correctLines["14470"] = "14470";
            _correctLines["14472"] = "14472";
            _correctLines["14474"] = "14474";
            _correctLines["14476"] = "14476";
            _correctLines["14478"] = "14478";
            _correctLines["14480"] = "14480";
            _correctLines["14482"] = "14482";
            _correctLines["14484"] = "14484";
            _correctLines["14486"] = "14486";
            _correctLines["14488"] = "14488";
            _correctLines["14490"] = "14490";
            _correctLines["14495"] = "14495";
            _correctLines["14496"] = "14496";
            _correctLines["14497"] = "14497";
            _correctLines["14500"] = "14500";
            _correctLines["14501"] = "14501";
            _correctLines["14502"] = "14502";
            _correctLines["14505"] = "14505";
            _correctLines["14510"] = "14510";
            _correctLines["14900"] = "14900";
            _correctLines["15000"] = "15000";
            _correctLines["15100"] = "15100";
            _correctLines["15110"] = "15110";
            _correctLines["15200"] = "15200";
            _correctLines["15210"] = "15210";
            _correctLines["15212"] = "15212";
            _correctLines["15214"] = "15214";
            _correctLines["15216"] = "15216";
            _correctLines["15218"] = "15218";
            _correctLines["15220"] = "15220";
            _correctLines["15222"] = "15222";
            _correctLines["15240"] = "15240";
            _correctLines["15242"] = "15242";
            _correctLines["15244"] = "15244";
            _correctLines["15246"] = "15246";
            _correctLines["15248"] = "15248";
            _correctLines["15250"] = "15250";
            _correctLines["15252"] = "15252";
            _correctLines["15270"] = "15270";
            _correctLines["15272"] = "15272";
            _correctLines["15274"] = "15274";
            _correctLines["15276"] = "15276";
            _correctLines["15278"] = "15278";
            _correctLines["15280"] = "15280";
            _correctLines["15282"] = "15282";
            _correctLines["15290"] = "15290";
            _correctLines["15300"] = "15300";
            _correctLines["15310"] = "15310";
            _correctLines["15320"] = "15320";
            _correctLines["15321"] = "15321";
            _correctLines["15322"] = "15322";
            _correctLines["15900"] = "15900";
            _correctLines["16000"] = "16000";
            _correctLines["16200"] = "16200";
            _correctLines["16210"] = "16210";
            _correctLines["17000"] = "17000";
            _correctLines["17100"] = "17100";
            _correctLines["17110"] = "17110";
            _correctLines["17200"] = "17200";
            _correctLines["17300"] = "17300";
            _correctLines["17310"] = "17310";
            _correctLines["18000"] = "18000";
            _correctLines["18050"] = "18050";
            _correctLines["18100"] = "18100";
            _correctLines["18110"] = "18110";
            _correctLines["18120"] = "18120";
            _correctLines["18123"] = "18123";
            _correctLines["18126"] = "18126";
            _correctLines["19000"] = "19000";
            _correctLines["19100"] = "19100";
            _correctLines["19110"] = "19110";
            _correctLines["19111"] = "19111";
            _correctLines["20000"] = "20000";
            _correctLines["20500"] = "20500";
            _correctLines["20510"] = "20510";
            _correctLines["22000"] = "22000";
            _correctLines["22050"] = "22050";
            _correctLines["22052"] = "22052";
            _correctLines["22056"] = "22056";
            _correctLines["22100"] = "22100";
            _correctLines["22200"] = "22200";
            _correctLines["22300"] = "22300";
            _correctLines["22310"] = "22310";
            _correctLines["23000"] = "23000";
            _correctLines["25500"] = "25500";
            _correctLines["26000"] = "26000";
            _correctLines["30000"] = "30000";
            _correctLines["50000"] = "50000";
            _correctLines["50100"] = "50100";
            _correctLines["50110"] = "50110";
            _correctLines["50150"] = "50150";
            _correctLines["50160"] = "50160";
            _correctLines["50200"] = "50200";
            _correctLines["50210"] = "50210";
            _correctLines["50240"] = "50240";
            _correctLines["50250"] = "50250";
            _correctLines["50260"] = "50260";
            _correctLines["50270"] = "50270";
            _correctLines["50271"] = "50271";
            _correctLines["50280"] = "50280";
            _correctLines["50290"] = "50290";
            _correctLines["50295"] = "50295";
            _correctLines["61000"] = "61000";
            _correctLines["61100"] = "61100";
            _correctLines["61150"] = "61150";
            _correctLines["61200"] = "61200";
            // The suffixed zero identifiers "00000C", "00000I" and "00000CI" are accepted here but
            // have no entry in _parentDefs.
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

            // Collects the distinct parent numbers. For example, 11000 is named by many children
            // yet yields one entry, and the 0 shared by all top-level lines also yields one entry.
            _parentValues = new Dictionary<int, int>();
            foreach (int f in _parentDefs.Values)
            {
                // Each number is added once. The enumeration order of Values does not change the
                // result, because every key maps to itself.
                if (!_parentValues.ContainsKey(f))
                {
                    _parentValues[f] = f;
                }
            }
        }
        #endregion

        /// <summary>
        /// Forwards the identifier unchanged to CTeInterpreterFactory400.Instance, so all trees of
        /// this type share one factory. The result for an unknown identifier is whatever that
        /// factory returns.
        /// </summary>
        public override AbstractInterpreter GetInterpreter(string id)
        {
            return CTeInterpreterFactory400.Instance.GetInterpreter(id);
        }

        /// <summary>
        /// Returns the shared static dictionary itself, not a copy, so a change made through it is
        /// seen by every instance and by every later read.
        /// </summary>
        public override IDictionary<string, int> ParentDefs
        {
            get
            {
                return _parentDefs;
            }
        }
        /// <summary>
        /// Exposes the shared identity map: a lookup returns the same string as the key when the
        /// identifier is accepted.
        /// </summary>
        public override IDictionary<string, string> CorrectLines
        {
            get
            {
                return _correctLines;
            }
        }
        /// <summary>
        /// Returns the set built once in the static constructor. It is not recomputed if ParentDefs
        /// is changed through its getter.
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
