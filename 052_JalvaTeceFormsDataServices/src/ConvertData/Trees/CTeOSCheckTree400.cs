/*
 * Holds the CTeOS 4.00 code hierarchy as three static tables. The first maps each string code to
 * the integer code of its parent. The second is an identity map of accepted codes. The third holds
 * the distinct parent values. A static constructor fills all three once, before the class is first
 * used, and the overridden properties return those same shared instances to every caller.
 * Interpreter lookup by code goes straight to the singleton CTeOS 400 interpreter factory. The
 * parent set is derived from the parent map, so it has to be built after that map is complete.
 */
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using System.Collections.Generic;
using Functions;
using log4net;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
    /// <summary>
    /// There are no instance fields: all three overridden properties return static tables. Adding
    /// or moving a code therefore means editing the static constructor, and the change applies to
    /// every instance alike.
    /// </summary>
    public class CTeOSCheckTree400 : AbstractCheckTree
    {
        /// <summary>
        /// Maps each code to the numeric form of its parent code, with 0 for a code that has no
        /// parent in this tree. For example, "14642" leads to 14640, then 14630, 14600, 14000,
        /// 11000, 10000 and finally 0, seven steps in all. Every nonzero parent value listed is
        /// itself a key in this map.
        /// </summary>
        protected static IDictionary<string, int> _parentDefs;
        /// <summary>
        /// Identity map used as the set of accepted codes: each key maps to the same string, so the
        /// table says nothing beyond which codes are present.
        /// </summary>
        private static IDictionary<string, string> _correctLines;
        /// <summary>
        /// Each distinct value found in _parentDefs, 0 included, mapped to itself. A lookup here
        /// answers whether any code names that value as its parent.
        /// </summary>
        protected static IDictionary<int, int> _parentValues;

        /// <summary>
        /// The runtime runs this once, before the first instance is created or any static member is
        /// read, so the tables are full whenever a property is read. The order inside matters:
        /// _parentValues is derived from _parentDefs and would come out empty if it were built
        /// first.
        /// </summary>
        static CTeOSCheckTree400()
        {
            // The parent is stored as an int, so only its digits identify it. The value 0 marks
            // codes with no parent here, and no parent value can carry a letter suffix.
            CTeOSCheckTree400._parentDefs = new Dictionary<string, int>();
            CTeOSCheckTree400._parentDefs["00001"] = 0;  //T_01
            CTeOSCheckTree400._parentDefs["10000"] = 0;  //AnnouncementCTeOS  =>AnnouncementContainer  
            // Most entries below hang from 11000, either directly or through intermediate
            // containers; only the top entries and the suffixed group map straight to 0.
            CTeOSCheckTree400._parentDefs["11000"] = 10000; // Container A_infSolicNFF
            CTeOSCheckTree400._parentDefs["11100"] = 11000; // Grupo A01 Container OrigCalc => infServVinc
            CTeOSCheckTree400._parentDefs["11110"] = 11100; // Container A01 - infServVinc
            CTeOSCheckTree400._parentDefs["11200"] = 11100; // Container A02 - infCTeNorm ==> qCarga
            CTeOSCheckTree400._parentDefs["11210"] = 11100; // Container A02 - infCTeNorm ==> infCarga
            // This is the deepest leaf of the A02 branch: 11211 -> 11210 -> 11100 -> 11000 ->
            // 10000 -> 0.
            CTeOSCheckTree400._parentDefs["11211"] = 11210; // Container A02 - infCTeNorm ==> infCarga ==> infQ
            CTeOSCheckTree400._parentDefs["11220"] = 11100; // Container A02 - infCTeNorm ==> infDoc
            CTeOSCheckTree400._parentDefs["11300"] = 11000; // Container A06 - rem
            CTeOSCheckTree400._parentDefs["11340"] = 11300; // Container A06 - rem ==> <reme>
            CTeOSCheckTree400._parentDefs["11350"] = 11300; // Container A06 - rem ==> <dest>
            CTeOSCheckTree400._parentDefs["12000"] = 11000; // Container B - infModal
            CTeOSCheckTree400._parentDefs["12010"] = 12000; // Container B01 -  <aereo>
            CTeOSCheckTree400._parentDefs["12500"] = 11000; // Container B06 -  <tpServ>
            CTeOSCheckTree400._parentDefs["12510"] = 12500; // Container B06 -  <rodoOS>
            CTeOSCheckTree400._parentDefs["13000"] = 11000; // Container C - vPrest
            CTeOSCheckTree400._parentDefs["13110"] = 13000; //Grupo  C01 - Impostos
            CTeOSCheckTree400._parentDefs["14000"] = 11000; // Container E - infCTeSub
            CTeOSCheckTree400._parentDefs["14100"] = 14000; // Grupo E01 - Impostos
            CTeOSCheckTree400._parentDefs["14120"] = 14000; // Grupo E03 - indSemCST
            CTeOSCheckTree400._parentDefs["14145"] = 14000; // Grupo E04 - ICMSOutraUF
            CTeOSCheckTree400._parentDefs["14190"] = 14000; // Grupo E05 - outraUF
            CTeOSCheckTree400._parentDefs["14200"] = 14000; // Container E06 - infCteComp
            CTeOSCheckTree400._parentDefs["14210"] = 14000; // Container E07 - infCteAnu
            CTeOSCheckTree400._parentDefs["14300"] = 14000; //Container E11 - CTeNF
            CTeOSCheckTree400._parentDefs["14400"] = 14000; // Container E14 - infOutrosDoc
            CTeOSCheckTree400._parentDefs["14500"] = 14000; // Grupo E16 - docAntearq
            CTeOSCheckTree400._parentDefs["14600"] = 14000; // Container E18 - infProdPred
            // Eight codes name 14630 as their parent: 14640, 14650, 14659, 14660, 14670, 14680,
            // 14690 and 14695. Each of 14640, 14650, 14660, 14680 and 14690 has its own children
            // in turn.
            CTeOSCheckTree400._parentDefs["14630"] = 14600; // Container E21 - nfAntigas
            CTeOSCheckTree400._parentDefs["14640"] = 14630; // Container E23 - infNFAntiga
            CTeOSCheckTree400._parentDefs["14642"] = 14640; // Container E25 - chvNFE
            CTeOSCheckTree400._parentDefs["14646"] = 14640; // Container E26 - NFFAntiga
            CTeOSCheckTree400._parentDefs["14648"] = 14640; // Container E20 - NFAntIndiv
            CTeOSCheckTree400._parentDefs["14650"] = 14630; // Container E29 - NFAntPulv
            CTeOSCheckTree400._parentDefs["14652"] = 14650; // Container E31 - chvNFE
            CTeOSCheckTree400._parentDefs["14656"] = 14650; // Container E32 - NFAntPulvIndiv
            CTeOSCheckTree400._parentDefs["14658"] = 14650; // Container E34 - NFAntPulvCstrMerc
            CTeOSCheckTree400._parentDefs["14659"] = 14630; // Container E35 - NFeAntMDFeTerc
            CTeOSCheckTree400._parentDefs["14660"] = 14630; // Container E36 - NFeAntCTeTerc
            CTeOSCheckTree400._parentDefs["14662"] = 14660; // Container E38 - chvNFE
            CTeOSCheckTree400._parentDefs["14666"] = 14660; // Container E39 - NFeAntCTeIndiv
            CTeOSCheckTree400._parentDefs["14668"] = 14660; // Container E41 - NFAntCTePallet
            CTeOSCheckTree400._parentDefs["14669"] = 14660; // Container E42 - infNF
            CTeOSCheckTree400._parentDefs["14670"] = 14630; // Container E42 - Devolucao
            CTeOSCheckTree400._parentDefs["14680"] = 14630; // Container E45 - eventosAnteriores
            CTeOSCheckTree400._parentDefs["14681"] = 14680; // Container E46 - evento
            CTeOSCheckTree400._parentDefs["14682"] = 14680; // Container E47 - detEvento
            CTeOSCheckTree400._parentDefs["14690"] = 14630; // Container E48 - entregaAntecipada
            CTeOSCheckTree400._parentDefs["14691"] = 14690; // Container E49 - infDadosAnt
            CTeOSCheckTree400._parentDefs["14692"] = 14690; // Container E55 - infInterm
            CTeOSCheckTree400._parentDefs["14695"] = 14630; // Container E58 - interfreteCarga
            CTeOSCheckTree400._parentDefs["15000"] = 11000; // Container F - Seg
            CTeOSCheckTree400._parentDefs["15100"] = 15000; // Container F01 - responsável
            CTeOSCheckTree400._parentDefs["15110"] = 15100; // Container F02 - averbacao
            CTeOSCheckTree400._parentDefs["15200"] = 15000; // Container F03 - infSeg
            CTeOSCheckTree400._parentDefs["15300"] = 15000; // Container F04 - infDAF
            CTeOSCheckTree400._parentDefs["15400"] = 15000; // Container F05 - infSegAverb
            // 16000 hangs under 15400 rather than under 11000. As a result 16200, 16400 and 17000
            // all sit inside the 15000 branch, for example 16400 -> 16200 -> 16000 -> 15400 ->
            // 15000 -> 11000.
            CTeOSCheckTree400._parentDefs["16000"] = 15400; // Container F06 - infAverb
            CTeOSCheckTree400._parentDefs["16200"] = 16000; // Container F07 - infAverbCTeOS
            CTeOSCheckTree400._parentDefs["16400"] = 16200; // Container F08 - infAverbCTeOSIndiv
            CTeOSCheckTree400._parentDefs["17000"] = 16000; // Container F09 - infProdPred
            // 22000 and 23000, with their children, also belong to the 15000 branch, even though
            // their numbers come after the 17000 group.
            CTeOSCheckTree400._parentDefs["22000"] = 15000; // Container I - Rem
            CTeOSCheckTree400._parentDefs["22100"] = 22000; // Container I1 - EnderReme
            CTeOSCheckTree400._parentDefs["22200"] = 22000; // Container I2 - EnderReceb
            CTeOSCheckTree400._parentDefs["22230"] = 22000; // Container I4 - EnderEntreg
            CTeOSCheckTree400._parentDefs["22260"] = 22000; // Container I7 - EnderTom
            CTeOSCheckTree400._parentDefs["23000"] = 15000; // Container J - Exped
            CTeOSCheckTree400._parentDefs["23100"] = 23000; // Container J1 - EnderExped
            CTeOSCheckTree400._parentDefs["23200"] = 23000; // Container J2 - EnderPontoTransb
            CTeOSCheckTree400._parentDefs["24000"] = 11000; // Container J - Compl
            CTeOSCheckTree400._parentDefs["25500"] = 11000; // Container Z - AutXML
            CTeOSCheckTree400._parentDefs["26000"] = 11000; // Container Z - ResTec
            CTeOSCheckTree400._parentDefs["50000"] = 11000; // Container Z - InfAdic
            CTeOSCheckTree400._parentDefs["50100"] = 50000; // Container Z - obsCont
            CTeOSCheckTree400._parentDefs["50110"] = 50100; // Container Z - obsCont
            CTeOSCheckTree400._parentDefs["50150"] = 50000; // Container Z - ObsFisco
            CTeOSCheckTree400._parentDefs["50160"] = 50000; // Container Z - Observações do Contribuinte
            CTeOSCheckTree400._parentDefs["50200"] = 50000; // Container Z - procEmi
            CTeOSCheckTree400._parentDefs["50240"] = 50000; // Container Z - veicNovo
            CTeOSCheckTree400._parentDefs["50250"] = 50000; // Container Z - CobrMultimodal
            CTeOSCheckTree400._parentDefs["50260"] = 50000; // Container Z - CobrTrechoRodo
            CTeOSCheckTree400._parentDefs["50270"] = 50000; // Container Z - CobrTrechoAereo
            CTeOSCheckTree400._parentDefs["50271"] = 50000; // Container Z - ValsCobr
            CTeOSCheckTree400._parentDefs["50280"] = 50000; // Container Z - InfAdicMultimodal
            CTeOSCheckTree400._parentDefs["50290"] = 50000; // Container Z - Operação de Redespacho
            CTeOSCheckTree400._parentDefs["61000"] = 11000; // Container Z - Sig Container
            CTeOSCheckTree400._parentDefs["61100"] = 61000; // Container Z - SigClasse
            CTeOSCheckTree400._parentDefs["61150"] = 61000; // Container Z - Cobr
            CTeOSCheckTree400._parentDefs["61200"] = 61000; // Container Z - Fatura
               
            // Codes with a letter suffix share the same map. "00010C", "50000C" and "110000C" map
            // to 0. "50100C" and "50150C" map to 50000, the same integer the plain "50100" uses,
            // because an int parent has no room for the suffix.
            CTeOSCheckTree400._parentDefs["00010C"] = 0;  
            CTeOSCheckTree400._parentDefs["50000C"] = 0; 
            CTeOSCheckTree400._parentDefs["50100C"] = 50000;
            CTeOSCheckTree400._parentDefs["50150C"] = 50000;    
            CTeOSCheckTree400._parentDefs["110000C"] = 0;  

            CTeOSCheckTree400._parentDefs["00010I"] = 0;  //T_08
            CTeOSCheckTree400._parentDefs["50000CI"] = 0; 
            CTeOSCheckTree400._parentDefs["50100CI"] = 50000;
            CTeOSCheckTree400._parentDefs["50150CI"] = 50000; 
            CTeOSCheckTree400._parentDefs["110000CI"] = 0; 

            // This block does not read _parentDefs, so its position relative to the first block
            // does not matter. It only has to come before the end of the constructor.
            CTeOSCheckTree400._correctLines = new Dictionary<string, string>();
            // Each value repeats its key. The plain codes listed here are exactly the plain keys
            // of _parentDefs, in the same order.
            CTeOSCheckTree400._correctLines["00001"] = "00001";
            CTeOSCheckTree400._correctLines["10000"] = "10000";
            CTeOSCheckTree400._correctLines["11000"] = "11000";
            CTeOSCheckTree400._correctLines["11100"] = "11100";
            CTeOSCheckTree400._correctLines["11110"] = "11110";
            CTeOSCheckTree400._correctLines["11200"] = "11200";
            CTeOSCheckTree400._correctLines["11210"] = "11210";
            CTeOSCheckTree400._correctLines["11211"] = "11211"; 
            CTeOSCheckTree400._correctLines["11220"] = "11220"; 
            CTeOSCheckTree400._correctLines["11300"] = "11300"; 
            CTeOSCheckTree400._correctLines["11340"] = "11340"; 
            CTeOSCheckTree400._correctLines["11350"] = "11350"; 
            CTeOSCheckTree400._correctLines["12000"] = "12000"; 
            CTeOSCheckTree400._correctLines["12010"] = "12010"; 
            CTeOSCheckTree400._correctLines["12500"] = "12500"; 
            CTeOSCheckTree400._correctLines["12510"] = "12510"; 
            CTeOSCheckTree400._correctLines["13000"] = "13000"; 
            CTeOSCheckTree400._correctLines["13110"] = "13110"; 
            CTeOSCheckTree400._correctLines["14000"] = "14000"; 
            CTeOSCheckTree400._correctLines["14100"] = "14100"; 
            CTeOSCheckTree400._correctLines["14120"] = "14120"; 
            CTeOSCheckTree400._correctLines["14145"] = "14145"; 
            CTeOSCheckTree400._correctLines["14190"] = "14190"; 
            CTeOSCheckTree400._correctLines["14200"] = "14200"; 
            CTeOSCheckTree400._correctLines["14210"] = "14210"; 
            CTeOSCheckTree400._correctLines["14300"] = "14300"; 
            CTeOSCheckTree400._correctLines["14400"] = "14400"; 
            CTeOSCheckTree400._correctLines["14500"] = "14500"; 
            CTeOSCheckTree400._correctLines["14600"] = "14600"; 
            CTeOSCheckTree400._correctLines["14630"] = "14630"; 
            CTeOSCheckTree400._correctLines["14640"] = "14640"; 
            CTeOSCheckTree400._correctLines["14642"] = "14642"; 
            CTeOSCheckTree400._correctLines["14646"] = "14646"; 
            CTeOSCheckTree400._correctLines["14648"] = "14648"; 
            CTeOSCheckTree400._correctLines["14650"] = "14650"; 
            CTeOSCheckTree400._correctLines["14652"] = "14652"; 
            CTeOSCheckTree400._correctLines["14656"] = "14656"; 
            CTeOSCheckTree400._correctLines["14658"] = "14658"; 
            CTeOSCheckTree400._correctLines["14659"] = "14659"; 
            CTeOSCheckTree400._correctLines["14660"] = "14660"; 
            CTeOSCheckTree400._correctLines["14662"] = "14662"; 
            CTeOSCheckTree400._correctLines["14666"] = "14666"; 
            CTeOSCheckTree400._correctLines["14668"] = "14668"; 
            CTeOSCheckTree400._correctLines["14669"] = "14669"; 
            CTeOSCheckTree400._correctLines["14670"] = "14670"; 
            CTeOSCheckTree400._correctLines["14680"] = "14680"; 
            CTeOSCheckTree400._correctLines["14681"] = "14681"; 
            CTeOSCheckTree400._correctLines["14682"] = "14682"; 
            CTeOSCheckTree400._correctLines["14690"] = "14690"; 
            CTeOSCheckTree400._correctLines["14691"] = "14691"; 
            CTeOSCheckTree400._correctLines["14692"] = "14692"; 
            CTeOSCheckTree400._correctLines["14695"] = "14695"; 
            CTeOSCheckTree400._correctLines["15000"] = "15000"; 
            CTeOSCheckTree400._correctLines["15100"] = "15100"; 
            CTeOSCheckTree400._correctLines["15110"] = "15110"; 
            CTeOSCheckTree400._correctLines["15200"] = "15200"; 
            CTeOSCheckTree400._correctLines["15300"] = "15300"; 
            CTeOSCheckTree400._correctLines["15400"] = "15400"; 
            CTeOSCheckTree400._correctLines["16000"] = "16000"; 
            CTeOSCheckTree400._correctLines["16200"] = "16200"; 
            CTeOSCheckTree400._correctLines["16400"] = "16400"; 
            CTeOSCheckTree400._correctLines["17000"] = "17000"; 
            CTeOSCheckTree400._correctLines["22000"] = "22000"; 
            CTeOSCheckTree400._correctLines["22100"] = "22100"; 
            CTeOSCheckTree400._correctLines["22200"] = "22200"; 
            CTeOSCheckTree400._correctLines["22230"] = "22230"; 
            CTeOSCheckTree400._correctLines["22260"] = "22260"; 
            CTeOSCheckTree400._correctLines["23000"] = "23000"; 
            CTeOSCheckTree400._correctLines["23100"] = "23100"; 
            CTeOSCheckTree400._correctLines["23200"] = "23200"; 
            CTeOSCheckTree400._correctLines["24000"] = "24000";
            CTeOSCheckTree400._correctLines["25500"] = "25500";
            CTeOSCheckTree400._correctLines["26000"] = "26000";
            CTeOSCheckTree400._correctLines["50000"] = "50000";
            CTeOSCheckTree400._correctLines["50100"] = "50100";
            CTeOSCheckTree400._correctLines["50110"] = "50110";
            CTeOSCheckTree400._correctLines["50150"] = "50150";
            CTeOSCheckTree400._correctLines["50160"] = "50160";
            CTeOSCheckTree400._correctLines["50200"] = "50200";
            CTeOSCheckTree400._correctLines["50240"] = "50240";
            CTeOSCheckTree400._correctLines["50250"] = "50250";
            CTeOSCheckTree400._correctLines["50260"] = "50260";
            CTeOSCheckTree400._correctLines["50270"] = "50270";
            CTeOSCheckTree400._correctLines["50271"] = "50271";
            CTeOSCheckTree400._correctLines["50280"] = "50280";
            CTeOSCheckTree400._correctLines["50290"] = "50290";
            CTeOSCheckTree400._correctLines["61000"] = "61000";
            CTeOSCheckTree400._correctLines["61100"] = "61100";
            CTeOSCheckTree400._correctLines["61150"] = "61150";
            CTeOSCheckTree400._correctLines["61200"] = "61200";


            // The suffixed entries include every suffixed key of _parentDefs and add "00000C"
            // here, plus "00000I" and "00000CI" below. Those three are accepted codes with no
            // parent entry.
            CTeOSCheckTree400._correctLines["00000C"] = "00000C";
            CTeOSCheckTree400._correctLines["00010C"] = "00010C";
            CTeOSCheckTree400._correctLines["50000C"] = "50000C";
            CTeOSCheckTree400._correctLines["50100C"] = "50100C";
            CTeOSCheckTree400._correctLines["50150C"] = "50150C";
            CTeOSCheckTree400._correctLines["110000C"] = "110000C";
            CTeOSCheckTree400._correctLines["00000I"] = "00000I";
            CTeOSCheckTree400._correctLines["00010I"] = "00010I";

            CTeOSCheckTree400._correctLines["00000CI"] = "00000CI";
            CTeOSCheckTree400._correctLines["50000CI"] = "50000CI";
            CTeOSCheckTree400._correctLines["50100CI"] = "50100CI";
            CTeOSCheckTree400._correctLines["50150CI"] = "50150CI";
            CTeOSCheckTree400._correctLines["110000CI"] = "110000CI";

            // Must run after the last _parentDefs assignment, because it takes a snapshot of the
            // map's values. Codes added to _parentDefs afterwards, outside this constructor, would
            // not appear here.
            CTeOSCheckTree400._parentValues = new Dictionary<int, int>();
            // Many codes share a parent, so ContainsKey skips values already recorded and the
            // result keeps one entry per distinct parent. For example, 14640 comes from "14642",
            // "14646" and "14648" but is stored once; 0 is stored too.
            foreach (var f in _parentDefs.Values) if(!CTeOSCheckTree400._parentValues.ContainsKey(f)) CTeOSCheckTree400._parentValues[f] = f;
        }

        /// <summary>
        /// Returns whatever the CTeOS 400 factory singleton yields for the code. Nothing is checked
        /// or cached here, so an unknown id behaves as the factory decides.
        /// </summary>
        public override AbstractInterpreter GetInterpreter(string id)
        {
            // The CTeOS400 namespace is not among the usings above, so the factory is reached by
            // its full path.
            return JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400.CTeOSInterpreterFactory400.Instance.GetInterpreter(id);
        }

        /// <summary>
        /// Returns the shared static map itself, not a copy, so any change made through it is seen
        /// by every instance of this class.
        /// </summary>
        public override IDictionary<string, int> ParentDefs
        {
            get { return CTeOSCheckTree400._parentDefs; }
        }

        /// <summary>
        /// Follows the same shared-instance rule as ParentDefs: the identity map from the static
        /// constructor is returned directly.
        /// </summary>
        public override IDictionary<string, string> CorrectLines
        {
            get { return CTeOSCheckTree400._correctLines; }
        }

        /// <summary>
        /// The set is built once in the static constructor and never recomputed, so it reflects
        /// _parentDefs as it stood at that point.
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
