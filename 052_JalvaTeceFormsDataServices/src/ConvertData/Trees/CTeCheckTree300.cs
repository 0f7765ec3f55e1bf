/*
 * Supplies the tables that AbstractCheckTree uses to turn a record's ids into a checked tree, plus
 * the factory lookup for each id's interpreter. A static constructor fills three shared
 * dictionaries once: the parent number for each structural id, the set of accepted ids, and the
 * set of numbers that act as parents, derived from the first. The overrides hand back these same
 * static instances, so every CTeCheckTree300 object reads identical tables.
 */
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
    public class CTeCheckTree300 : AbstractCheckTree
    {
        /// <summary>
        /// Maps each id to the line number of the node it must sit under; 0 means the root.
        /// </summary>
        protected static IDictionary<string, int> _parentDefs;
        /// <summary>
        /// Accepted ids; only the keys are consulted, through ContainsKey, so the values just
        /// repeat them.
        /// </summary>
        private static IDictionary<string, string> _correctLines;
        /// <summary>
        /// Used as a set: each distinct value of _parentDefs maps to itself and tells
        /// CreateLineTree which numbers get a parent node.
        /// </summary>
        protected static IDictionary<int, int> _parentValues;

        /// <summary>
        /// Runs once before the type is first used, so the tables are full before any tree is
        /// built; _parentValues comes last because it reads _parentDefs.
        /// </summary>
        static CTeCheckTree300()
        {
            _parentDefs = new Dictionary<string, int>();
            // Example: after the root, 00001 has number 1, which is not a parent value, so it
            // becomes a child node of the root and the current node moves to it.
            _parentDefs["00001"] = 0;
            _parentDefs["10000"] = 0;
            // 11000 sits under 10000 and is itself a parent value, so it becomes a parent node;
            // most later groups hang from it.
            _parentDefs["11000"] = 10000;

            // Trace for 11100, 11110, 11120, 11121: 11110 becomes a child under 11100; when 11120
            // arrives the search starts from 11110's parent, finds 11100 and adds it there, and
            // 11121 then goes under 11120.
            _parentDefs["11100"] = 11000;
            _parentDefs["11110"] = 11100;
            _parentDefs["11120"] = 11100;
            _parentDefs["11121"] = 11120;

            // 11200 only nests under 11100 while 11100 is still on the current node's ancestor
            // chain; otherwise the search ends empty and it is added beside the current node.
            _parentDefs["11200"] = 11100;
            _parentDefs["11300"] = 11000;

            // 11300 and 11310 are parent values and become parent nodes, while 11311 is a leaf
            // under 11310.
            _parentDefs["11310"] = 11300;
            _parentDefs["11311"] = 11310;

            // None of these ids is a parent value, so each becomes a child node and the next
            // sibling reaches 11320 by stepping one level up.
            _parentDefs["11320"] = 11300;
            _parentDefs["11321"] = 11320;
            _parentDefs["11322"] = 11320;
            _parentDefs["11323"] = 11320;
            _parentDefs["11327"] = 11320;

            _parentDefs["11328"] = 11320;
            _parentDefs["11329"] = 11320;

            // From a leaf under 11320 the search climbs past 11320 to reach 11300.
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
            _parentDefs["14300"] = 14000;
            _parentDefs["14400"] = 14000;

            _parentDefs["15000"] = 11000;
            _parentDefs["15100"] = 15000;
            _parentDefs["15110"] = 15100;

            // 15212 holds 15214 and 15216, and 15216 holds 15218, so 15216 is a parent node while
            // 15214 is a leaf; 15220 returns to 15210.
            _parentDefs["15200"] = 15000;
            _parentDefs["15210"] = 15200;
            _parentDefs["15212"] = 15210;
            _parentDefs["15214"] = 15212;
            _parentDefs["15216"] = 15212;
            _parentDefs["15218"] = 15216;
            _parentDefs["15220"] = 15210;
            _parentDefs["15222"] = 15220;

            // The 15240 and 15270 blocks repeat the 15210 shape with their own numbers, so their
            // ancestors never match each other's parent numbers.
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

            _parentDefs["15300"] = 15000;
            _parentDefs["15310"] = 15300;
            _parentDefs["15320"] = 15310;
            _parentDefs["15321"] = 15320;
            _parentDefs["15322"] = 15320;

            // 15900 is the parent of 16000, 17000, 18000, 19000, 20000 and 20500, so those blocks
            // sit two levels below 15000.
            _parentDefs["15900"] = 15000;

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

            // 20000 is not named as anyone's parent, so it becomes a child node under 15900.
            _parentDefs["20000"] = 15900;

            _parentDefs["20500"] = 15900;
            _parentDefs["20510"] = 20500;

            // From inside a 15900 block the search climbs past 15900 to reach 15000.
            _parentDefs["22000"] = 15000;

            _parentDefs["22050"] = 15000;
            _parentDefs["22052"] = 22050;
            _parentDefs["22056"] = 22050;

            _parentDefs["22100"] = 15000;
            _parentDefs["22109"] = 22100;
            _parentDefs["22110"] = 22100;
            _parentDefs["22111"] = 22110;
            _parentDefs["22112"] = 22110;
			_parentDefs["22113"] = 22110;

            _parentDefs["22200"] = 15000;

            _parentDefs["22300"] = 15000;
            _parentDefs["22310"] = 22300;

            _parentDefs["22120"] = 22100;

            _parentDefs["23000"] = 11000;

            _parentDefs["25000"] = 11000;

            _parentDefs["25500"] = 11000;

            _parentDefs["26000"] = 11000;

            // 30000 names 10000, so from deep in the 11000 branch the search climbs past 11000 to
            // 10000.
            _parentDefs["30000"] = 10000;

            // 50100 becomes a parent node because 50110 names it; the other 50xxx ids here are
            // leaves.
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
            // 50271 names 50000 directly, so it becomes a sibling of 50270, not its child.
            _parentDefs["50271"] = 50000;
            _parentDefs["50280"] = 50000;
            _parentDefs["50290"] = 50000;

            _parentDefs["61000"] = 11000;
            _parentDefs["61100"] = 61000;
            _parentDefs["61150"] = 61000;
            _parentDefs["61200"] = 61000;

            _parentDefs["00010C"] = 0;
            _parentDefs["50000C"] = 0;
            _parentDefs["50100C"] = 50000;
            _parentDefs["50150C"] = 50000;
            // 110000C has number 110000, which no entry names as a parent, so it is a leaf under
            // the root.
            _parentDefs["110000C"] = 0;

            _parentDefs["00010I"] = 0;
            _parentDefs["50000CI"] = 0;
            _parentDefs["50100CI"] = 50000;
            _parentDefs["50150CI"] = 50000;
            _parentDefs["110000CI"] = 0;

            // CreateLineTree checks this table before ParentDefs, so an id missing here becomes an
            // InvalidID error node whatever its parent entry.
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
            _correctLines["14300"] = "14300";
            _correctLines["14400"] = "14400";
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
            _correctLines["22109"] = "22109";
            _correctLines["22110"] = "22110";
            _correctLines["22111"] = "22111";
            _correctLines["22112"] = "22112";
            _correctLines["22113"] = "22113";
            _correctLines["22200"] = "22200";
            _correctLines["22300"] = "22300";
            _correctLines["22310"] = "22310";
            _correctLines["23000"] = "23000";
            _correctLines["25000"] = "25000";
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

            // Collects the distinct parent numbers, including 0; the ContainsKey check stores
            // 11000 once although many ids name it.
            _parentValues = new Dictionary<int, int>();
            foreach (int v in _parentDefs.Values)
            {
                if (!_parentValues.ContainsKey(v))
                {
                    _parentValues[v] = v;
                }
            }
        }

        /// <summary>
        /// Every id, including the first one used for the root, is resolved through
        /// CTeInterpreterFactory300.Instance.
        /// </summary>
        public override AbstractInterpreter GetInterpreter(string id)
        {
            return CTeInterpreterFactory300.Instance.GetInterpreter(id);
        }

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

        public override IDictionary<int, int> ParentValues
        {
            get
            {
                return _parentValues;
            }
        }
    }
}
