/*
 * Keeps one lazily created factory whose RegisterAll fills the inherited _interpreters table with
 * one interpreter per five-character record code. The key for each interpreter is the same code
 * that appears in its class name. Callers reach the factory only through Instance. Instance
 * creates the factory under a lock on first use and returns that same object afterwards.
 */
using JalvaTec.eForms.DataServices.CommonComponents.Exceptions;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
    public class MDFeInterpreterFactory300 : AbstractInterpreterFactory
    {
        /// <summary>
        /// Null until Instance is first read; after that it holds the only object Instance ever
        /// returns.
        /// </summary>
        private static MDFeInterpreterFactory300 _instance;
        /// <summary>
        /// Shared by every read of Instance, so the null test and the construction run as one step.
        /// Two threads racing on first use cannot each build a factory.
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// The lock is taken on every read, not only the first, so each access pays for it even
        /// after _instance is set.
        /// </summary>
        public static MDFeInterpreterFactory300 Instance
        {
            get
            {
                lock (lockObj)
                {
                    // The ?? both stores and returns. The first call sees null, builds the
                    // factory, assigns it and yields the assigned value; later calls return the
                    // stored field.
                    return _instance ?? (_instance = new MDFeInterpreterFactory300());
                }
            }
        }

        /// <summary>
        /// Protected rather than private, so subclasses can still construct factories outside the
        /// Instance singleton; it adds nothing to the base constructor.
        /// </summary>
        protected MDFeInterpreterFactory300() : base()
        {
        }

        /// <summary>
        /// Fills the inherited _interpreters table with 96 entries, each a new interpreter created
        /// on this call; running it again creates fresh objects for the same keys.
        /// </summary>
        public override void RegisterAll()
        {
            // Keys are strings, so the leading zeros of 00000 and 00001 are part of the key.
            _interpreters["00000"] = new MDFe00000Interpreter();
            _interpreters["00001"] = new MDFe00001Interpreter();
            // Codes rise in numeric order with gaps; a code not named here gets no entry from this
            // method.
            _interpreters["10000"] = new MDFe10000Interpreter();
            _interpreters["11000"] = new MDFe11000Interpreter();
            _interpreters["12000"] = new MDFe12000Interpreter();
            _interpreters["12100"] = new MDFe12100Interpreter();
            _interpreters["12200"] = new MDFe12200Interpreter();
            _interpreters["13000"] = new MDFe13000Interpreter();
            _interpreters["13100"] = new MDFe13100Interpreter();
            _interpreters["13900"] = new MDFe13900Interpreter();
            _interpreters["14000"] = new MDFe14000Interpreter();
            _interpreters["14100"] = new MDFe14100Interpreter();
            _interpreters["14110"] = new MDFe14110Interpreter();
            _interpreters["14120"] = new MDFe14120Interpreter();
            _interpreters["14121"] = new MDFe14121Interpreter();
            _interpreters["14122"] = new MDFe14122Interpreter();
            _interpreters["14130"] = new MDFe14130Interpreter();
            _interpreters["14131"] = new MDFe14131Interpreter();
            _interpreters["14140"] = new MDFe14140Interpreter();
            _interpreters["14141"] = new MDFe14141Interpreter();
            _interpreters["14142"] = new MDFe14142Interpreter();
            _interpreters["14143"] = new MDFe14143Interpreter();
            _interpreters["14144"] = new MDFe14144Interpreter();
            _interpreters["14145"] = new MDFe14145Interpreter();
            _interpreters["14200"] = new MDFe14200Interpreter();
            _interpreters["14210"] = new MDFe14210Interpreter();
            _interpreters["14220"] = new MDFe14220Interpreter();
            _interpreters["14300"] = new MDFe14300Interpreter();
            _interpreters["14310"] = new MDFe14310Interpreter();
            _interpreters["14400"] = new MDFe14400Interpreter();
            _interpreters["15000"] = new MDFe15000Interpreter();
            _interpreters["16000"] = new MDFe16000Interpreter();
            _interpreters["16100"] = new MDFe16100Interpreter();
            _interpreters["16200"] = new MDFe16200Interpreter();
            _interpreters["16300"] = new MDFe16300Interpreter();
            _interpreters["16400"] = new MDFe16400Interpreter();
            _interpreters["16500"] = new MDFe16500Interpreter();
            _interpreters["17000"] = new MDFe17000Interpreter();
            _interpreters["17100"] = new MDFe17100Interpreter();
            _interpreters["17200"] = new MDFe17200Interpreter();
            _interpreters["18000"] = new MDFe18000Interpreter();
            _interpreters["18100"] = new MDFe18100Interpreter();
            _interpreters["18110"] = new MDFe18110Interpreter();
            _interpreters["18111"] = new MDFe18111Interpreter();
            _interpreters["18112"] = new MDFe18112Interpreter();
            _interpreters["18113"] = new MDFe18113Interpreter();
            _interpreters["18114"] = new MDFe18114Interpreter();
            // 18117 follows 18114 with no 18115 or 18116. The same skip repeats in the 18130 group
            // (18134 to 18137) and the 18150 group (18154 to 18157).
            _interpreters["18117"] = new MDFe18117Interpreter();
            _interpreters["18123"] = new MDFe18123Interpreter();
            _interpreters["18124"] = new MDFe18124Interpreter();
            _interpreters["18130"] = new MDFe18130Interpreter();
            _interpreters["18131"] = new MDFe18131Interpreter();
            _interpreters["18132"] = new MDFe18132Interpreter();
            _interpreters["18133"] = new MDFe18133Interpreter();
            _interpreters["18134"] = new MDFe18134Interpreter();
            _interpreters["18137"] = new MDFe18137Interpreter();
            _interpreters["18150"] = new MDFe18150Interpreter();
            _interpreters["18151"] = new MDFe18151Interpreter();
            _interpreters["18152"] = new MDFe18152Interpreter();
            _interpreters["18153"] = new MDFe18153Interpreter();
            _interpreters["18154"] = new MDFe18154Interpreter();
            _interpreters["18157"] = new MDFe18157Interpreter();
            _interpreters["18500"] = new MDFe18500Interpreter();
            _interpreters["18510"] = new MDFe18510Interpreter();
            _interpreters["18520"] = new MDFe18520Interpreter();
            _interpreters["18530"] = new MDFe18530Interpreter();
            // The 18700 group follows the same skip pattern: 18712 jumps to 18715.
            _interpreters["18700"] = new MDFe18700Interpreter();
            _interpreters["18710"] = new MDFe18710Interpreter();
            _interpreters["18711"] = new MDFe18711Interpreter();
            _interpreters["18712"] = new MDFe18712Interpreter();
            _interpreters["18715"] = new MDFe18715Interpreter();
            _interpreters["18716"] = new MDFe18716Interpreter();
            _interpreters["19000"] = new MDFe19000Interpreter();
            _interpreters["20000"] = new MDFe20000Interpreter();
            _interpreters["20500"] = new MDFe20500Interpreter();
            _interpreters["21000"] = new MDFe21000Interpreter();
            _interpreters["26000"] = new MDFe26000Interpreter();
            _interpreters["30000"] = new MDFe30000Interpreter();
            // Each class name carries the same digits as its key, e.g. key 50000 gets
            // MDFe50000Interpreter; keep the two in step when adding a code.
            _interpreters["50000"] = new MDFe50000Interpreter();
            _interpreters["50100"] = new MDFe50100Interpreter();
            _interpreters["50110"] = new MDFe50110Interpreter();
            _interpreters["50150"] = new MDFe50150Interpreter();
            _interpreters["50160"] = new MDFe50160Interpreter();
            _interpreters["50200"] = new MDFe50200Interpreter();
            _interpreters["50240"] = new MDFe50240Interpreter();
            _interpreters["50250"] = new MDFe50250Interpreter();
            _interpreters["50260"] = new MDFe50260Interpreter();
            _interpreters["50270"] = new MDFe50270Interpreter();
            _interpreters["50271"] = new MDFe50271Interpreter();
            _interpreters["50280"] = new MDFe50280Interpreter();
            _interpreters["50290"] = new MDFe50290Interpreter();
            _interpreters["50295"] = new MDFe50295Interpreter();
            _interpreters["61000"] = new MDFe61000Interpreter();
            _interpreters["61100"] = new MDFe61100Interpreter();
            _interpreters["61150"] = new MDFe61150Interpreter();
            // Adding a record code means adding one assignment here; an interpreter class not
            // listed is never placed in the table by this factory.
            _interpreters["61200"] = new MDFe61200Interpreter();
        }

    }
}
