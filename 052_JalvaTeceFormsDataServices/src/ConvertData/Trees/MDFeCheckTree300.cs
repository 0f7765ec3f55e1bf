/*
 * Describes the MDFe 3.00 code hierarchy as three static tables: each string code with its integer
 * parent, an identity map of accepted codes, and the set of distinct parent values. The static
 * constructor fills them once in that order, the last being derived from the first, and the
 * overridden properties return the same shared instances to every caller. Apart from "00001" and
 * "10000" at the top, every code in the parent map descends from 11000, which hangs under 10000.
 * Interpreter lookup is handed to the singleton MDFe 300 factory.
 */
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
    /// <summary>
    /// Carries no per-instance data: the overrides only expose the static tables and delegate
    /// interpreter lookup.
    /// </summary>
    public class MDFeCheckTree300 : AbstractCheckTree
    {
        /// <summary>
        /// Code to parent-code map, with 0 marking a top-level code. For example, "18114" -&gt;
        /// 18113 -&gt; 18111 -&gt; 18110 -&gt; 18100 -&gt; 18000 -&gt; 11000 -&gt; 10000 -&gt; 0,
        /// eight steps. 18134 and 18154 share this depth, the longest in the table.
        /// </summary>
        private static IDictionary<string, int> _parentDefs;
        /// <summary>
        /// Identity map used as the set of accepted codes; each key maps to the same string.
        /// </summary>
        private static IDictionary<string, string> _correctLines;
        /// <summary>
        /// Each distinct value found in _parentDefs, 0 included, mapped to itself.
        /// </summary>
        protected static IDictionary<int, int> _parentValues;
        /// <summary>
        /// The runtime runs this once, before the type is first used. _parentValues must be built
        /// after _parentDefs is full, since it reads that map's values.
        /// </summary>
        static MDFeCheckTree300()
        {
            MDFeCheckTree300._parentDefs = new Dictionary<string, int>();
            // Only this code and "10000" map to 0.
            MDFeCheckTree300._parentDefs["00001"] = 0;
            MDFeCheckTree300._parentDefs["10000"] = 0;
            // All remaining codes descend from 11000, either directly or through intermediate
            // codes.
            MDFeCheckTree300._parentDefs["11000"] = 10000;
            MDFeCheckTree300._parentDefs["12000"] = 11000;
            MDFeCheckTree300._parentDefs["12100"] = 12000;
            MDFeCheckTree300._parentDefs["12200"] = 12000;
            MDFeCheckTree300._parentDefs["13000"] = 11000;
            MDFeCheckTree300._parentDefs["13100"] = 13000;
            // 13900 groups 14000, 15000, 16000 and 17000, so those four are not direct children of
            // 11000.
            MDFeCheckTree300._parentDefs["13900"] = 11000;
            MDFeCheckTree300._parentDefs["14000"] = 13900;
            MDFeCheckTree300._parentDefs["14100"] = 14000;
            MDFeCheckTree300._parentDefs["14110"] = 14100;
            MDFeCheckTree300._parentDefs["14120"] = 14100;
            MDFeCheckTree300._parentDefs["14121"] = 14120;
            MDFeCheckTree300._parentDefs["14122"] = 14120;
            MDFeCheckTree300._parentDefs["14130"] = 14100;
            MDFeCheckTree300._parentDefs["14131"] = 14130;
            MDFeCheckTree300._parentDefs["14140"] = 14100;
            MDFeCheckTree300._parentDefs["14141"] = 14140;
            MDFeCheckTree300._parentDefs["14142"] = 14140;
            MDFeCheckTree300._parentDefs["14143"] = 14140;
            MDFeCheckTree300._parentDefs["14144"] = 14140;
            MDFeCheckTree300._parentDefs["14145"] = 14140;
            MDFeCheckTree300._parentDefs["14200"] = 14000;
            MDFeCheckTree300._parentDefs["14210"] = 14200;
            MDFeCheckTree300._parentDefs["14220"] = 14200;
            MDFeCheckTree300._parentDefs["14300"] = 14000;
            MDFeCheckTree300._parentDefs["14310"] = 14300;
            MDFeCheckTree300._parentDefs["14400"] = 14000;
            MDFeCheckTree300._parentDefs["15000"] = 13900;
            MDFeCheckTree300._parentDefs["16000"] = 13900;
            MDFeCheckTree300._parentDefs["16100"] = 16000;
            MDFeCheckTree300._parentDefs["16200"] = 16000;
            MDFeCheckTree300._parentDefs["16300"] = 16000;
            MDFeCheckTree300._parentDefs["16400"] = 16000;
            MDFeCheckTree300._parentDefs["16500"] = 16000;
            MDFeCheckTree300._parentDefs["17000"] = 13900;
            MDFeCheckTree300._parentDefs["17100"] = 17000;
            MDFeCheckTree300._parentDefs["17200"] = 17000;
            // 18000 has a single child, 18100, which holds three branches of similar shape. 18130
            // has 18131 (with 18132 and 18133 below it, and 18134 under 18133) and 18137. 18150
            // mirrors this with 18151 to 18157. 18110 follows the same pattern and adds 18120,
            // 18123 and 18124.
            MDFeCheckTree300._parentDefs["18000"] = 11000;
            MDFeCheckTree300._parentDefs["18100"] = 18000;
            MDFeCheckTree300._parentDefs["18110"] = 18100;
            MDFeCheckTree300._parentDefs["18111"] = 18110;
            MDFeCheckTree300._parentDefs["18112"] = 18111;
            MDFeCheckTree300._parentDefs["18113"] = 18111;
            MDFeCheckTree300._parentDefs["18114"] = 18113;
            MDFeCheckTree300._parentDefs["18117"] = 18110;
            MDFeCheckTree300._parentDefs["18120"] = 18110;
            MDFeCheckTree300._parentDefs["18123"] = 18110;
            MDFeCheckTree300._parentDefs["18124"] = 18110;
            MDFeCheckTree300._parentDefs["18130"] = 18100;
            MDFeCheckTree300._parentDefs["18131"] = 18130;
            MDFeCheckTree300._parentDefs["18132"] = 18131;
            MDFeCheckTree300._parentDefs["18133"] = 18131;
            MDFeCheckTree300._parentDefs["18134"] = 18133;
            MDFeCheckTree300._parentDefs["18137"] = 18130;
            MDFeCheckTree300._parentDefs["18150"] = 18100;
            MDFeCheckTree300._parentDefs["18151"] = 18150;
            MDFeCheckTree300._parentDefs["18152"] = 18151;
            MDFeCheckTree300._parentDefs["18153"] = 18151;
            MDFeCheckTree300._parentDefs["18154"] = 18153;
            MDFeCheckTree300._parentDefs["18157"] = 18150;
            // 18500 and 18700 are siblings of 18000 directly under 11000, not part of its subtree.
            MDFeCheckTree300._parentDefs["18500"] = 11000;
            MDFeCheckTree300._parentDefs["18510"] = 18500;
            MDFeCheckTree300._parentDefs["18520"] = 18500;
            MDFeCheckTree300._parentDefs["18530"] = 18500;
            MDFeCheckTree300._parentDefs["18700"] = 11000;
            MDFeCheckTree300._parentDefs["18710"] = 18700;
            MDFeCheckTree300._parentDefs["18711"] = 18710;
            MDFeCheckTree300._parentDefs["18712"] = 18710;
            MDFeCheckTree300._parentDefs["18715"] = 18710;
            MDFeCheckTree300._parentDefs["18716"] = 18710;
            MDFeCheckTree300._parentDefs["19000"] = 11000;
            MDFeCheckTree300._parentDefs["20000"] = 11000;
            MDFeCheckTree300._parentDefs["20500"] = 11000;
            MDFeCheckTree300._parentDefs["21000"] = 11000;
            MDFeCheckTree300._parentDefs["26000"] = 11000;
            MDFeCheckTree300._parentDefs["30000"] = 11000;
            // 50000 sits under 11000 here, with 50110 two levels deeper through 50100.
            MDFeCheckTree300._parentDefs["50000"] = 11000;
            MDFeCheckTree300._parentDefs["50100"] = 50000;
            MDFeCheckTree300._parentDefs["50110"] = 50100;
            MDFeCheckTree300._parentDefs["50150"] = 50000;
            MDFeCheckTree300._parentDefs["50160"] = 50000;
            MDFeCheckTree300._parentDefs["50200"] = 50000;
            MDFeCheckTree300._parentDefs["50240"] = 50000;
            MDFeCheckTree300._parentDefs["50250"] = 50000;
            MDFeCheckTree300._parentDefs["50260"] = 50000;
            MDFeCheckTree300._parentDefs["50270"] = 50000;
            MDFeCheckTree300._parentDefs["50271"] = 50000;
            MDFeCheckTree300._parentDefs["50280"] = 50000;
            MDFeCheckTree300._parentDefs["50290"] = 50000;
            MDFeCheckTree300._parentDefs["50295"] = 50000;
            MDFeCheckTree300._parentDefs["61000"] = 11000;
            MDFeCheckTree300._parentDefs["61100"] = 61000;
            MDFeCheckTree300._parentDefs["61150"] = 61000;
            MDFeCheckTree300._parentDefs["61200"] = 61000;

            // This block does not read _parentDefs; each value repeats its key.
            MDFeCheckTree300._correctLines = new Dictionary<string, string>();
            // "00000" is accepted but has no entry in _parentDefs, so it has no parent value.
            // Every other code here matches a key of _parentDefs.
            MDFeCheckTree300._correctLines["00000"] = "00000";
            MDFeCheckTree300._correctLines["00001"] = "00001";
            MDFeCheckTree300._correctLines["10000"] = "10000";
            MDFeCheckTree300._correctLines["11000"] = "11000";
            MDFeCheckTree300._correctLines["12000"] = "12000";
            MDFeCheckTree300._correctLines["12100"] = "12100";
            MDFeCheckTree300._correctLines["12200"] = "12200";
            MDFeCheckTree300._correctLines["13000"] = "13000";
            MDFeCheckTree300._correctLines["13100"] = "13100";
            MDFeCheckTree300._correctLines["13900"] = "13900";
            MDFeCheckTree300._correctLines["14000"] = "14000";
            MDFeCheckTree300._correctLines["14100"] = "14100";
            MDFeCheckTree300._correctLines["14110"] = "14110";
            MDFeCheckTree300._correctLines["14120"] = "14120";
            MDFeCheckTree300._correctLines["14121"] = "14121";
            MDFeCheckTree300._correctLines["14122"] = "14122";
            MDFeCheckTree300._correctLines["14130"] = "14130";
            MDFeCheckTree300._correctLines["14131"] = "14131";
            MDFeCheckTree300._correctLines["14140"] = "14140";
            MDFeCheckTree300._correctLines["14141"] = "14141";
            MDFeCheckTree300._correctLines["14142"] = "14142";
            MDFeCheckTree300._correctLines["14143"] = "14143";
            MDFeCheckTree300._correctLines["14144"] = "14144";
            MDFeCheckTree300._correctLines["14145"] = "14145";
            MDFeCheckTree300._correctLines["14200"] = "14200";
            MDFeCheckTree300._correctLines["14210"] = "14210";
            MDFeCheckTree300._correctLines["14220"] = "14220";
            MDFeCheckTree300._correctLines["14300"] = "14300";
            MDFeCheckTree300._correctLines["14310"] = "14310";
            MDFeCheckTree300._correctLines["14400"] = "14400";
            MDFeCheckTree300._correctLines["15000"] = "15000";
            MDFeCheckTree300._correctLines["16000"] = "16000";
            MDFeCheckTree300._correctLines["16100"] = "16100";
            MDFeCheckTree300._correctLines["16200"] = "16200";
            MDFeCheckTree300._correctLines["16300"] = "16300";
            MDFeCheckTree300._correctLines["16400"] = "16400";
            MDFeCheckTree300._correctLines["16500"] = "16500";
            MDFeCheckTree300._correctLines["17000"] = "17000";
            MDFeCheckTree300._correctLines["17100"] = "17100";
            MDFeCheckTree300._correctLines["17200"] = "17200";
            MDFeCheckTree300._correctLines["18000"] = "18000";
            MDFeCheckTree300._correctLines["18100"] = "18100";
            MDFeCheckTree300._correctLines["18110"] = "18110";
            MDFeCheckTree300._correctLines["18111"] = "18111";
            MDFeCheckTree300._correctLines["18112"] = "18112";
            MDFeCheckTree300._correctLines["18113"] = "18113";
            MDFeCheckTree300._correctLines["18114"] = "18114";
            MDFeCheckTree300._correctLines["18117"] = "18117";
            MDFeCheckTree300._correctLines["18120"] = "18120";
            MDFeCheckTree300._correctLines["18123"] = "18123";
            MDFeCheckTree300._correctLines["18124"] = "18124";
            MDFeCheckTree300._correctLines["18130"] = "18130";
            MDFeCheckTree300._correctLines["18131"] = "18131";
            MDFeCheckTree300._correctLines["18132"] = "18132";
            MDFeCheckTree300._correctLines["18133"] = "18133";
            MDFeCheckTree300._correctLines["18134"] = "18134";
            MDFeCheckTree300._correctLines["18137"] = "18137";
            MDFeCheckTree300._correctLines["18150"] = "18150";
            MDFeCheckTree300._correctLines["18151"] = "18151";
            MDFeCheckTree300._correctLines["18152"] = "18152";
            MDFeCheckTree300._correctLines["18153"] = "18153";
            MDFeCheckTree300._correctLines["18154"] = "18154";
            MDFeCheckTree300._correctLines["18157"] = "18157";
            MDFeCheckTree300._correctLines["18500"] = "18500";
            MDFeCheckTree300._correctLines["18510"] = "18510";
            MDFeCheckTree300._correctLines["18520"] = "18520";
            MDFeCheckTree300._correctLines["18530"] = "18530";
            MDFeCheckTree300._correctLines["18700"] = "18700";
            MDFeCheckTree300._correctLines["18710"] = "18710";
            MDFeCheckTree300._correctLines["18711"] = "18711";
            MDFeCheckTree300._correctLines["18712"] = "18712";
            MDFeCheckTree300._correctLines["18715"] = "18715";
            MDFeCheckTree300._correctLines["18716"] = "18716";
            MDFeCheckTree300._correctLines["19000"] = "19000";
            MDFeCheckTree300._correctLines["20000"] = "20000";
            MDFeCheckTree300._correctLines["20500"] = "20500";
            MDFeCheckTree300._correctLines["21000"] = "21000";
            MDFeCheckTree300._correctLines["26000"] = "26000";
            MDFeCheckTree300._correctLines["30000"] = "30000";
            MDFeCheckTree300._correctLines["50000"] = "50000";
            MDFeCheckTree300._correctLines["50100"] = "50100";
            MDFeCheckTree300._correctLines["50110"] = "50110";
            MDFeCheckTree300._correctLines["50150"] = "50150";
            MDFeCheckTree300._correctLines["50160"] = "50160";
            MDFeCheckTree300._correctLines["50200"] = "50200";
            MDFeCheckTree300._correctLines["50240"] = "50240";
            MDFeCheckTree300._correctLines["50250"] = "50250";
            MDFeCheckTree300._correctLines["50260"] = "50260";
            MDFeCheckTree300._correctLines["50270"] = "50270";
            MDFeCheckTree300._correctLines["50271"] = "50271";
            MDFeCheckTree300._correctLines["50280"] = "50280";
            MDFeCheckTree300._correctLines["50290"] = "50290";
            MDFeCheckTree300._correctLines["50295"] = "50295";
            MDFeCheckTree300._correctLines["61000"] = "61000";
            MDFeCheckTree300._correctLines["61100"] = "61100";
            MDFeCheckTree300._correctLines["61150"] = "61150";
            MDFeCheckTree300._correctLines["61200"] = "61200";


            // Built last because it reads _parentDefs. ContainsKey keeps one entry per distinct
            // parent, so 50000, named by many codes, is stored once.
            MDFeCheckTree300._parentValues = new Dictionary<int, int>();
            foreach (var f in _parentDefs.Values) if (!MDFeCheckTree300._parentValues.ContainsKey(f)) MDFeCheckTree300._parentValues[f] = f;

        }

        /// <summary>
        /// Returns the set built in the static constructor. It is not rebuilt, so it reflects
        /// _parentDefs as it stood then.
        /// </summary>
        public override IDictionary<int, int> ParentValues
        {
            get
            {
                return _parentValues;
            }
        }

        /// <summary>
        /// Delegates to the singleton MDFe 300 factory and returns its result unchanged. The
        /// MDFe300 namespace is not imported above, so the full path is used.
        /// </summary>
        public override AbstractInterpreter GetInterpreter(string id)
        {
            return JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300.MDFeInterpreterFactory300.Instance.GetInterpreter(id);
        }

        /// <summary>
        /// Returns the shared static map itself, so a change made through it is seen by every
        /// instance.
        /// </summary>
        public override IDictionary<string, int> ParentDefs
        {
            get { return MDFeCheckTree300._parentDefs; }
        }

        /// <summary>
        /// Follows the same rule: the identity map built in the static constructor is returned
        /// directly.
        /// </summary>
        public override IDictionary<string, string> CorrectLines
        {
            get { return MDFeCheckTree300._correctLines; }
        }
    }
}
