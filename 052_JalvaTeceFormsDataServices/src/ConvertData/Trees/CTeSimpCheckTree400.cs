/*
 * Defines the simplified CTe 4.00 code hierarchy. A static constructor builds a map from each
 * string code to its integer parent, an identity map of accepted codes, and a set of the distinct
 * parent values; the overridden properties return these shared static instances. Unlike the CTeOS
 * tree, most container groups here sit directly at the top with parent 0 instead of under one
 * common body code. Interpreter creation by code is handed to the singleton factory in the
 * CTeSimp400 namespace. The parent set is computed from the parent map at the end of the
 * constructor, so the map must be complete first.
 */
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using System.Collections.Generic;
using Functions;
using log4net;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
    /// <summary>
    /// Holds no per-instance state: every property returns a static dictionary shared by all
    /// instances, and interpreter lookup is delegated.
    /// </summary>
    public class CTeSimpCheckTree400 : AbstractCheckTree
    {
        /// <summary>
        /// Code to parent-code map, with 0 marking a top-level code. For example, "21922" -&gt;
        /// 21920 -&gt; 21910 -&gt; 21900 -&gt; 21000 -&gt; 0, so 21922 sits four containers below
        /// the top-level 21000.
        /// </summary>
        protected static IDictionary<string, int> _parentDefs;
        /// <summary>
        /// Identity map used as the set of accepted codes; each value equals its key.
        /// </summary>
        private static IDictionary<string, string> _correctLines;
        /// <summary>
        /// Each distinct value found in _parentDefs, 0 included, mapped to itself.
        /// </summary>
        protected static IDictionary<int, int> _parentValues;

        /// <summary>
        /// The runtime runs this once, before the type is first used. The tables are filled in the
        /// order parent map, accepted codes, parent set, and only the last one depends on an
        /// earlier one.
        /// </summary>
        static CTeSimpCheckTree400()
        {
            CTeSimpCheckTree400._parentDefs = new Dictionary<string, int>();
            // Both "00000" and "10000" map to 0, and so do several later group heads, so this tree
            // has many independent roots rather than one.
            CTeSimpCheckTree400._parentDefs["00000"] = 0;  //AnnouncementCTeSimp
            CTeSimpCheckTree400._parentDefs["10000"] = 0;  // Container A_infSolicNFF
            CTeSimpCheckTree400._parentDefs["10100"] = 10000; // Container A01 - OrigCalc
            CTeSimpCheckTree400._parentDefs["10200"] = 10000; // Container A02 - infCTeNorm
            CTeSimpCheckTree400._parentDefs["10201"] = 10200; // Container A02 - Det nCont
            CTeSimpCheckTree400._parentDefs["10210"] = 10000; // Container A06 - quantVol 
            // Another top-level group. Inside it, "11111" nests under "11110", which nests under
            // "11000".
            CTeSimpCheckTree400._parentDefs["11000"] = 0; // Container B - infModal
            CTeSimpCheckTree400._parentDefs["11110"] = 11000; // Container B01 -  <aereo>
            CTeSimpCheckTree400._parentDefs["11111"] = 11110; // Container B01 -  <natCarga>
            CTeSimpCheckTree400._parentDefs["11200"] = 11000; // Container B04 -  <aquav>
            CTeSimpCheckTree400._parentDefs["11210"] = 11100; // Container B05 -  <container>
            CTeSimpCheckTree400._parentDefs["11300"] = 11000; // Container B06 -  <tpServ>
            CTeSimpCheckTree400._parentDefs["12000"] = 0; // Container C - vPrest
            CTeSimpCheckTree400._parentDefs["12010"] = 12000; //Grupo  C01 - Impostos
            CTeSimpCheckTree400._parentDefs["13000"] = 0; // Container F - Seg
            CTeSimpCheckTree400._parentDefs["13010"] = 13000; // Container F01 - responsável
            CTeSimpCheckTree400._parentDefs["14000"] = 0; // Container R - ResPEnd
            CTeSimpCheckTree400._parentDefs["14010"] = 14000; // Container R01 - ResPFantasia
            // The 15000 group nests deeply: "15123" -> 15122 -> 15120 -> 15100 -> 15000 -> 0.
            CTeSimpCheckTree400._parentDefs["15000"] = 0; // Container P - Exped
            CTeSimpCheckTree400._parentDefs["15010"] = 15000; // Container P01 - enderExpedi
            CTeSimpCheckTree400._parentDefs["15100"] = 15000; // Container S - ExpedPJ
            CTeSimpCheckTree400._parentDefs["15110"] = 15100; // Container S01 - infRespPEnd
            CTeSimpCheckTree400._parentDefs["15111"] = 15110; // Container S01 - ResPFantasia
            CTeSimpCheckTree400._parentDefs["15120"] = 15100; // Container T - infPercurso
            CTeSimpCheckTree400._parentDefs["15121"] = 15120; // Container T01 - UFPer
            CTeSimpCheckTree400._parentDefs["15122"] = 15120; // Det U - infPerCurso
            CTeSimpCheckTree400._parentDefs["15123"] = 15122;
            CTeSimpCheckTree400._parentDefs["15200"] = 15000; // Container U - Compl
            CTeSimpCheckTree400._parentDefs["15210"] = 15200; // Container U01 - Redep
            // 15900 heads the 16xxx to 18xxx block: 16000, 17000 and 18000 all name it as parent.
            // For example, "18123" -> 18120 -> 18100 -> 18000 -> 15900 -> 0.
            CTeSimpCheckTree400._parentDefs["15900"] = 0; // Container U - Rem
            CTeSimpCheckTree400._parentDefs["16000"] = 15900; // Container U01 - infRespPEnd
            CTeSimpCheckTree400._parentDefs["16200"] = 16000; // Container U02 - infRespPFantasia
            CTeSimpCheckTree400._parentDefs["16210"] = 16200; // Container U02 - infRespPFantasia
            CTeSimpCheckTree400._parentDefs["17000"] = 15900; // Container U03 - infRespPEnd
            CTeSimpCheckTree400._parentDefs["17100"] = 17000; // Container U03 - infRespPEnd
            CTeSimpCheckTree400._parentDefs["17110"] = 17100; // Container U05 - infRespPFantasia
            CTeSimpCheckTree400._parentDefs["17200"] = 17000; // Container U20 - infNfComp
            CTeSimpCheckTree400._parentDefs["17300"] = 17000; // Container U40 - infCeComp
            CTeSimpCheckTree400._parentDefs["17310"] = 17300; // Container U40 - infPedCln
            CTeSimpCheckTree400._parentDefs["18000"] = 15900; // Container V - Dest
            CTeSimpCheckTree400._parentDefs["18050"] = 18000; // Container V01 - infDoc
            CTeSimpCheckTree400._parentDefs["18100"] = 18000; // Container V21 - infCTeNorm
            CTeSimpCheckTree400._parentDefs["18110"] = 18100; // Container V22 - infDoc
            CTeSimpCheckTree400._parentDefs["18120"] = 18100; // Container V43 - infModal
            CTeSimpCheckTree400._parentDefs["18123"] = 18120; // Container V45 - aereo
            CTeSimpCheckTree400._parentDefs["18126"] = 18120; // Container V71 - idDCL
            CTeSimpCheckTree400._parentDefs["19000"] = 0; // Container W - agRed
            CTeSimpCheckTree400._parentDefs["19010"] = 19000; // Container W01 - infAeroLocalAux
            CTeSimpCheckTree400._parentDefs["19020"] = 19000; // Container W04 - infAeroTrechoAux
            CTeSimpCheckTree400._parentDefs["20000"] = 0; // Container X1 - Autorizados
            CTeSimpCheckTree400._parentDefs["21000"] = 0; // Container X - infAdic
            CTeSimpCheckTree400._parentDefs["21100"] = 21000; // Container X02 - obsCont
            CTeSimpCheckTree400._parentDefs["21200"] = 21000; // Container X04 - procEmi
            CTeSimpCheckTree400._parentDefs["21300"] = 21000; // Container X06 - veicNovo
            CTeSimpCheckTree400._parentDefs["21400"] = 21000; // Container X10 - peri
            CTeSimpCheckTree400._parentDefs["21500"] = 21000; // Container X16 - InfEntregaParcial
            CTeSimpCheckTree400._parentDefs["21600"] = 21000; // Container X26 - infTransporte
            CTeSimpCheckTree400._parentDefs["21700"] = 21000; // Container X29 - infUnidCarga
            CTeSimpCheckTree400._parentDefs["21800"] = 21000; // Container X34 - infUnidTransp
            CTeSimpCheckTree400._parentDefs["21900"] = 21000; // Container X35 - quantCarga
            // Six codes name 21910 as their parent: 21920, 21930, 21939, 21940, 21950 and 21985.
            // 21920, 21930 and 21940 have their own children.
            CTeSimpCheckTree400._parentDefs["21910"] = 21900; // Container X36 - infCargaVal
            CTeSimpCheckTree400._parentDefs["21920"] = 21910; // Container X37 - infQ
            CTeSimpCheckTree400._parentDefs["21922"] = 21920; // Container X38,X39,X40,X41 - infTipoCarga
            CTeSimpCheckTree400._parentDefs["21926"] = 21920; // Container X38,X39,X40,X41 - infLocalRet
            CTeSimpCheckTree400._parentDefs["21928"] = 21920; // Container X49 - infLocalEntrega
            CTeSimpCheckTree400._parentDefs["21930"] = 21910; // Container X54 - infQtdOp
            CTeSimpCheckTree400._parentDefs["21932"] = 21930; // Container X55,X56,X57,X58,X59 - infQOp
            CTeSimpCheckTree400._parentDefs["21936"] = 21930; // Container X68 - infLocalRetQtd
            CTeSimpCheckTree400._parentDefs["21938"] = 21930; // Container X69 - infLocalEntregaQtd
            // 21939 has no label and names 21910 directly; it sits between the 21930 and 21940
            // groups.
            CTeSimpCheckTree400._parentDefs["21939"] = 21910;
            CTeSimpCheckTree400._parentDefs["21940"] = 21910; // Container X56 - infCTeMultModal
            CTeSimpCheckTree400._parentDefs["21942"] = 21940; // Container X74 - infRelacionados
            CTeSimpCheckTree400._parentDefs["21946"] = 21940; // Container X89 - infDoc
            CTeSimpCheckTree400._parentDefs["21948"] = 21940; // Container X93 - infDocRef
            // 21949 also has no label and hangs under 21940, alongside 21942, 21946 and 21948.
            CTeSimpCheckTree400._parentDefs["21949"] = 21940;
            CTeSimpCheckTree400._parentDefs["21950"] = 21910; // Container X103 - infProp
            CTeSimpCheckTree400._parentDefs["21985"] = 21910; // Container X116 - infGlobalizada
            CTeSimpCheckTree400._parentDefs["21990"] = 21900; // Container X118 - infContratante
            // Each entry from 21995 through 30000 is a top-level code that no other code in this
            // table names as its parent.
            CTeSimpCheckTree400._parentDefs["21995"] = 0; // Container X121 - obsFisco
            CTeSimpCheckTree400._parentDefs["22000"] = 0; // Container B - infModal
            CTeSimpCheckTree400._parentDefs["23000"] = 0; // Container Y - Compl
            CTeSimpCheckTree400._parentDefs["24000"] = 0; // Container Z - ObsCont
            CTeSimpCheckTree400._parentDefs["30000"] = 0; // Container Z - forTeste
      
            // 50000 is top-level here, whereas the CTeOS tree places it under 11000. 50100 through
            // 50295 are one level down, and 50110 is two levels down through 50100.
            CTeSimpCheckTree400._parentDefs["50000"] = 0; // Container ZA - InfAdic
            CTeSimpCheckTree400._parentDefs["50100"] = 50000; // Container ZZ01 - obsCont
            CTeSimpCheckTree400._parentDefs["50110"] = 50100; // Container Z - obsCont
            CTeSimpCheckTree400._parentDefs["50150"] = 50000; // Container ZZD - ObsFisco
            CTeSimpCheckTree400._parentDefs["50160"] = 50000; // Container ZZP - Observações do Contribuinte
            CTeSimpCheckTree400._parentDefs["50200"] = 50000; // Container ZZG - procEmi
            CTeSimpCheckTree400._parentDefs["50210"] = 50000; // Container ZZH - procEmi
            CTeSimpCheckTree400._parentDefs["50240"] = 50000; // Container ZZK - veicNovo
            CTeSimpCheckTree400._parentDefs["50250"] = 50000; // Container ZZL - CobrMultimodal
            CTeSimpCheckTree400._parentDefs["50260"] = 50000; // Container ZZM - CobrTrechoRodo
            CTeSimpCheckTree400._parentDefs["50270"] = 50000; // Container ZZN - CobrTrechoAereo
            CTeSimpCheckTree400._parentDefs["50271"] = 50000; // Container ZZN1 - ValsCobr
            CTeSimpCheckTree400._parentDefs["50280"] = 50000; // Container ZZO - InfAdicMultimodal
            CTeSimpCheckTree400._parentDefs["50290"] = 50000; // Container ZZR - Operação de Redespacho
            CTeSimpCheckTree400._parentDefs["50295"] = 50000; // Container ZZR1 - Operação de Redespacho

            // 61000 is also top-level, with 61100, 61150 and 61200 directly below it.
            CTeSimpCheckTree400._parentDefs["61000"] = 0; // Container Z - Sig Container
            CTeSimpCheckTree400._parentDefs["61100"] = 61000; // Container Z - SigClasse
            CTeSimpCheckTree400._parentDefs["61150"] = 61000; // Container Z - Cobr
            CTeSimpCheckTree400._parentDefs["61200"] = 61000; // Container Z - Fatura

            // Suffixed codes reuse the same map. Since the parent is an int, "50100C" and "50150C"
            // point at 50000, the same value the plain 50xxx children use, while "50000C" itself
            // maps to 0.
            CTeSimpCheckTree400._parentDefs["00010C"] = 0;  //infAnaliseFiscal
            CTeSimpCheckTree400._parentDefs["50000C"] = 0; // InfAdic
            CTeSimpCheckTree400._parentDefs["50100C"] = 50000;
            CTeSimpCheckTree400._parentDefs["50150C"] = 50000;
            CTeSimpCheckTree400._parentDefs["110000C"] = 0;  //T_08

            CTeSimpCheckTree400._parentDefs["00010I"] = 0; 
            CTeSimpCheckTree400._parentDefs["50000CI"] = 0; // InfAdic
            CTeSimpCheckTree400._parentDefs["50100CI"] = 50000;
            CTeSimpCheckTree400._parentDefs["50150CI"] = 50000;    
            CTeSimpCheckTree400._parentDefs["110000CI"] = 0; 



            // Each value repeats its key, so the table carries no information beyond which codes
            // are present. It does not read _parentDefs, so its position in the constructor only
            // has to precede the end.
            CTeSimpCheckTree400._correctLines = new Dictionary<string, string>();
            CTeSimpCheckTree400._correctLines["00000"] = "00000";
            CTeSimpCheckTree400._correctLines["10000"] = "10000";
            CTeSimpCheckTree400._correctLines["10100"] = "10100";
            CTeSimpCheckTree400._correctLines["10200"] = "10200";
            CTeSimpCheckTree400._correctLines["10201"] = "10201";
            CTeSimpCheckTree400._correctLines["10210"] = "10210";
            CTeSimpCheckTree400._correctLines["11000"] = "11000";
            CTeSimpCheckTree400._correctLines["11110"] = "11110";
            CTeSimpCheckTree400._correctLines["11111"] = "11111";
            CTeSimpCheckTree400._correctLines["11200"] = "11200";
            CTeSimpCheckTree400._correctLines["11300"] = "11300";
            CTeSimpCheckTree400._correctLines["12000"] = "12000";
            CTeSimpCheckTree400._correctLines["12010"] = "12010";
            CTeSimpCheckTree400._correctLines["13000"] = "13000";
            CTeSimpCheckTree400._correctLines["13010"] = "13010";
            CTeSimpCheckTree400._correctLines["14000"] = "14000";
            CTeSimpCheckTree400._correctLines["14010"] = "14010";
            CTeSimpCheckTree400._correctLines["15000"] = "15000";
            CTeSimpCheckTree400._correctLines["15010"] = "15010";
            CTeSimpCheckTree400._correctLines["15100"] = "15100";
            CTeSimpCheckTree400._correctLines["15110"] = "15110";
            CTeSimpCheckTree400._correctLines["15111"] = "15111";
            CTeSimpCheckTree400._correctLines["15120"] = "15120";
            CTeSimpCheckTree400._correctLines["15121"] = "15121";
            CTeSimpCheckTree400._correctLines["15122"] = "15122";
            CTeSimpCheckTree400._correctLines["15123"] = "15123";
            CTeSimpCheckTree400._correctLines["15200"] = "15200";
            CTeSimpCheckTree400._correctLines["15210"] = "15210";
            CTeSimpCheckTree400._correctLines["15900"] = "15900";
            CTeSimpCheckTree400._correctLines["16000"] = "16000";
            CTeSimpCheckTree400._correctLines["16200"] = "16200";
            CTeSimpCheckTree400._correctLines["16210"] = "16210";
            CTeSimpCheckTree400._correctLines["17000"] = "17000";
            CTeSimpCheckTree400._correctLines["17100"] = "17100";
            CTeSimpCheckTree400._correctLines["17110"] = "17110";
            CTeSimpCheckTree400._correctLines["17200"] = "17200";
            CTeSimpCheckTree400._correctLines["17300"] = "17300";
            CTeSimpCheckTree400._correctLines["17310"] = "17310";
            CTeSimpCheckTree400._correctLines["18000"] = "18000";
            CTeSimpCheckTree400._correctLines["18050"] = "18050";
            CTeSimpCheckTree400._correctLines["18100"] = "18100";
            CTeSimpCheckTree400._correctLines["18110"] = "18110";
            CTeSimpCheckTree400._correctLines["18120"] = "18120";
            CTeSimpCheckTree400._correctLines["18123"] = "18123";
            CTeSimpCheckTree400._correctLines["18126"] = "18126";
            CTeSimpCheckTree400._correctLines["19000"] = "19000";
            CTeSimpCheckTree400._correctLines["19010"] = "19010";
            CTeSimpCheckTree400._correctLines["19020"] = "19020";
            CTeSimpCheckTree400._correctLines["20000"] = "20000";
            CTeSimpCheckTree400._correctLines["21000"] = "21000";
            CTeSimpCheckTree400._correctLines["21100"] = "21100";
            CTeSimpCheckTree400._correctLines["21200"] = "21200";
            CTeSimpCheckTree400._correctLines["21300"] = "21300";
            CTeSimpCheckTree400._correctLines["21400"] = "21400";
            CTeSimpCheckTree400._correctLines["21500"] = "21500";
            CTeSimpCheckTree400._correctLines["21600"] = "21600";
            CTeSimpCheckTree400._correctLines["21700"] = "21700";
            CTeSimpCheckTree400._correctLines["21800"] = "21800";
            CTeSimpCheckTree400._correctLines["21900"] = "21900";
            CTeSimpCheckTree400._correctLines["21910"] = "21910";
            CTeSimpCheckTree400._correctLines["21920"] = "21920";
            CTeSimpCheckTree400._correctLines["21922"] = "21922";
            CTeSimpCheckTree400._correctLines["21926"] = "21926";
            CTeSimpCheckTree400._correctLines["21928"] = "21928";
            CTeSimpCheckTree400._correctLines["21930"] = "21930";
            CTeSimpCheckTree400._correctLines["21932"] = "21932";
            CTeSimpCheckTree400._correctLines["21936"] = "21936";
            CTeSimpCheckTree400._correctLines["21938"] = "21938";
            CTeSimpCheckTree400._correctLines["21939"] = "21939";
            CTeSimpCheckTree400._correctLines["21940"] = "21940";
            CTeSimpCheckTree400._correctLines["21942"] = "21942";
            CTeSimpCheckTree400._correctLines["21946"] = "21946";
            CTeSimpCheckTree400._correctLines["21948"] = "21948";
            CTeSimpCheckTree400._correctLines["21949"] = "21949";
            CTeSimpCheckTree400._correctLines["21950"] = "21950";
            CTeSimpCheckTree400._correctLines["21985"] = "21985";
            CTeSimpCheckTree400._correctLines["21990"] = "21990";
            CTeSimpCheckTree400._correctLines["21995"] = "21995";
            CTeSimpCheckTree400._correctLines["22000"] = "22000";
            CTeSimpCheckTree400._correctLines["23000"] = "23000";
            CTeSimpCheckTree400._correctLines["24000"] = "24000";
            CTeSimpCheckTree400._correctLines["30000"] = "30000";
            CTeSimpCheckTree400._correctLines["30000"] = "30000";
            CTeSimpCheckTree400._correctLines["50000"] = "50000";
            CTeSimpCheckTree400._correctLines["50100"] = "50100";
            CTeSimpCheckTree400._correctLines["50110"] = "50110";
            CTeSimpCheckTree400._correctLines["50150"] = "50150";
            CTeSimpCheckTree400._correctLines["50160"] = "50160";
            CTeSimpCheckTree400._correctLines["50200"] = "50200";
            CTeSimpCheckTree400._correctLines["50210"] = "50210";
            CTeSimpCheckTree400._correctLines["50240"] = "50240";
            CTeSimpCheckTree400._correctLines["50250"] = "50250";
            CTeSimpCheckTree400._correctLines["50260"] = "50260";
            CTeSimpCheckTree400._correctLines["50270"] = "50270";
            CTeSimpCheckTree400._correctLines["50271"] = "50271";
            CTeSimpCheckTree400._correctLines["50280"] = "50280";
            CTeSimpCheckTree400._correctLines["50290"] = "50290";
            CTeSimpCheckTree400._correctLines["50295"] = "50295";
            CTeSimpCheckTree400._correctLines["61000"] = "61000";
            CTeSimpCheckTree400._correctLines["61100"] = "61100";
            CTeSimpCheckTree400._correctLines["61150"] = "61150";
            CTeSimpCheckTree400._correctLines["61200"] = "61200";

            // Besides the suffixed keys of _parentDefs, this group and the next add "00000C",
            // "00000I" and "00000CI", which have no parent entry.
            CTeSimpCheckTree400._correctLines["00000C"] = "00000C";
            CTeSimpCheckTree400._correctLines["00010C"] = "00010C";
            CTeSimpCheckTree400._correctLines["50000C"] = "50000C";
            CTeSimpCheckTree400._correctLines["50100C"] = "50100C";
            CTeSimpCheckTree400._correctLines["50150C"] = "50150C";
            CTeSimpCheckTree400._correctLines["110000C"] = "110000C";

            CTeSimpCheckTree400._correctLines["00000I"] = "00000I";
            CTeSimpCheckTree400._correctLines["00010I"] = "00010I";
            CTeSimpCheckTree400._correctLines["00000CI"] = "00000CI";
            CTeSimpCheckTree400._correctLines["50000CI"] = "50000CI";
            CTeSimpCheckTree400._correctLines["50100CI"] = "50100CI";
            CTeSimpCheckTree400._correctLines["50150CI"] = "50150CI";
            CTeSimpCheckTree400._correctLines["110000CI"] = "110000CI";

            // Built last because it reads _parentDefs; a later change to the map outside this
            // constructor would not show up in this set.
            CTeSimpCheckTree400._parentValues = new Dictionary<int, int>();
            // ContainsKey skips values already recorded, so each distinct parent is inserted once.
            // 0 enters from the many top-level codes, and 50000 from its many children.
            foreach (var f in _parentDefs.Values) if(!CTeSimpCheckTree400._parentValues.ContainsKey(f)) CTeSimpCheckTree400._parentValues[f] = f;
        }

        /// <summary>
        /// Passes the code to the singleton factory in the CTeSimp400 namespace and returns its
        /// result unchanged; nothing is checked or cached here.
        /// </summary>
        public override AbstractInterpreter GetInterpreter(string id)
        {
            // That namespace is not imported above, so the factory is reached by its full path.
            return JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400.CTeInterpreterFactory400.Instance.GetInterpreter(id);
        }

        /// <summary>
        /// Returns the shared static map itself, so a change made through the returned reference
        /// reaches every instance.
        /// </summary>
        public override IDictionary<string, int> ParentDefs
        {
            get { return CTeSimpCheckTree400._parentDefs; }
        }

        /// <summary>
        /// Follows the same rule: the identity map built in the static constructor is returned
        /// directly.
        /// </summary>
        public override IDictionary<string, string> CorrectLines
        {
            get { return CTeSimpCheckTree400._correctLines; }
        }

        /// <summary>
        /// Returns the set built once at the end of the static constructor. It is not rebuilt on
        /// each read.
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
