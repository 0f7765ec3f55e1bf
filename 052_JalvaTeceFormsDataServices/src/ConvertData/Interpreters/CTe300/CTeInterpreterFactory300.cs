using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// AbstractInterpreterFactory supplies the _interpreters map that RegisterAll fills.
    /// </summary>
    public class CTeInterpreterFactory300 : AbstractInterpreterFactory
    {
        /// <summary>
        /// Guards both the null test and the creation inside Instance, so two threads cannot each
        /// build a factory.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Created lazily on first access to Instance and then kept in this static field.
        /// </summary>
        private static CTeInterpreterFactory300 _instance;

        /// <summary>
        /// Every read takes the lock, even after creation. The ?? returns the stored factory or
        /// assigns a new one in the same expression.
        /// </summary>
        public static CTeInterpreterFactory300 Instance { get { lock (_lock) { return _instance ?? (_instance = new CTeInterpreterFactory300()); } } }

        /// <summary>
        /// Protected, so outside code must go through Instance while subclasses can still
        /// construct.
        /// </summary>
        protected CTeInterpreterFactory300() { }

        /// <summary>
        /// The same key strings appear inside the Check methods as expected neighbour codes, for
        /// example "11100", "50000CI" and "110000CI". A key changed here has to stay aligned with
        /// those strings.
        /// </summary>
        public override void RegisterAll()
        {
            // The root record. Its Check requires 00001 to follow.
            _interpreters["00000"] = new CTe00000Interpreter();
            
            // The batch-id line. Its Check requires 10000 next.
            _interpreters["00001"] = new CTe00001Interpreter();
            
            // This one instance's DocumentNumber field is what CTe10000Interpreter copies into the
            // engine's static CurrentDocumentNumber on each Check.
            _interpreters["10000"] = new CTe10000Interpreter();
            
            // Its choice check names 15000, 23000 and 25000, all registered further down, and it
            // expects 11100 next.
            _interpreters["11000"] = new CTe11000Interpreter();
            
            // Expects 11110, 11120 or 11200 next, and each of those has its own entry below.
            _interpreters["11100"] = new CTe11100Interpreter();
            
            // Grouped as <toma3> by CTe11100Interpreter.
            _interpreters["11110"] = new CTe11110Interpreter();
            
            // Grouped as <toma4> by CTe11100Interpreter.
            _interpreters["11120"] = new CTe11120Interpreter();
            
            _interpreters["11121"] = new CTe11121Interpreter();
            
            // The third allowed successor of 11100.
            _interpreters["11200"] = new CTe11200Interpreter();
            
            _interpreters["11300"] = new CTe11300Interpreter();
            
            _interpreters["11310"] = new CTe11310Interpreter();
            
            _interpreters["11311"] = new CTe11311Interpreter();
            
            _interpreters["11320"] = new CTe11320Interpreter();
            
            _interpreters["11321"] = new CTe11321Interpreter();
            
            _interpreters["11322"] = new CTe11322Interpreter();
            
            _interpreters["11323"] = new CTe11323Interpreter();
            
            _interpreters["11327"] = new CTe11327Interpreter();
            
            _interpreters["11328"] = new CTe11328Interpreter();
            
            _interpreters["11329"] = new CTe11329Interpreter();
            
            _interpreters["11340"] = new CTe11340Interpreter();
            
            _interpreters["11350"] = new CTe11350Interpreter();
            
            _interpreters["12000"] = new CTe12000Interpreter();
            
            _interpreters["12010"] = new CTe12010Interpreter();
            
            _interpreters["12100"] = new CTe12100Interpreter();
            
            _interpreters["12110"] = new CTe12110Interpreter();
            
            _interpreters["12200"] = new CTe12200Interpreter();
            
            _interpreters["12210"] = new CTe12210Interpreter();
            
            _interpreters["12300"] = new CTe12300Interpreter();
            
            _interpreters["12310"] = new CTe12310Interpreter();
            
            _interpreters["12400"] = new CTe12400Interpreter();
            
            _interpreters["12410"] = new CTe12410Interpreter();
            
            _interpreters["13000"] = new CTe13000Interpreter();
            
            _interpreters["13110"] = new CTe13110Interpreter();
            
            _interpreters["14000"] = new CTe14000Interpreter();
            
            _interpreters["14100"] = new CTe14100Interpreter();
            
            _interpreters["14120"] = new CTe14120Interpreter();
            
            _interpreters["14145"] = new CTe14145Interpreter();
            
            _interpreters["14160"] = new CTe14160Interpreter();
            
            _interpreters["14190"] = new CTe14190Interpreter();
            
            _interpreters["14200"] = new CTe14200Interpreter();
            
            _interpreters["14210"] = new CTe14210Interpreter();
            
            _interpreters["14300"] = new CTe14300Interpreter();
            
            _interpreters["14400"] = new CTe14400Interpreter();
            
            // Grouped as the <infCTeNorm> child by CTe11000Interpreter.
            _interpreters["15000"] = new CTe15000Interpreter();
            
            _interpreters["15100"] = new CTe15100Interpreter();
            
            _interpreters["15110"] = new CTe15110Interpreter();
            
            _interpreters["15200"] = new CTe15200Interpreter();
            
            _interpreters["15210"] = new CTe15210Interpreter();
            
            _interpreters["15212"] = new CTe15212Interpreter();
            
            _interpreters["15214"] = new CTe15214Interpreter();
            
            _interpreters["15216"] = new CTe15216Interpreter();
            
            _interpreters["15218"] = new CTe15218Interpreter();
            
            _interpreters["15220"] = new CTe15220Interpreter();
            
            _interpreters["15222"] = new CTe15222Interpreter();
            
            _interpreters["15240"] = new CTe15240Interpreter();
            
            _interpreters["15242"] = new CTe15242Interpreter();
            
            _interpreters["15244"] = new CTe15244Interpreter();
            
            _interpreters["15246"] = new CTe15246Interpreter();
            
            _interpreters["15248"] = new CTe15248Interpreter();
            
            _interpreters["15250"] = new CTe15250Interpreter();
            
            _interpreters["15252"] = new CTe15252Interpreter();
            
            _interpreters["15270"] = new CTe15270Interpreter();
            
            _interpreters["15272"] = new CTe15272Interpreter();
            
            _interpreters["15274"] = new CTe15274Interpreter();
            
            _interpreters["15276"] = new CTe15276Interpreter();
            
            _interpreters["15278"] = new CTe15278Interpreter();
            
            _interpreters["15280"] = new CTe15280Interpreter();
            
            _interpreters["15282"] = new CTe15282Interpreter();
            
            _interpreters["15300"] = new CTe15300Interpreter();
            
            _interpreters["15310"] = new CTe15310Interpreter();
            
            _interpreters["15320"] = new CTe15320Interpreter();
            
            _interpreters["15321"] = new CTe15321Interpreter();
            
            _interpreters["15322"] = new CTe15322Interpreter();
            
            _interpreters["15900"] = new CTe15900Interpreter();
            
            _interpreters["16000"] = new CTe16000Interpreter();
            
            _interpreters["16200"] = new CTe16200Interpreter();
            
            _interpreters["16210"] = new CTe16210Interpreter();
            
            _interpreters["17000"] = new CTe17000Interpreter();
            
            _interpreters["17100"] = new CTe17100Interpreter();
            
            _interpreters["17110"] = new CTe17110Interpreter();
            
            _interpreters["17200"] = new CTe17200Interpreter();
            
            _interpreters["17300"] = new CTe17300Interpreter();
            
            _interpreters["17310"] = new CTe17310Interpreter();
            
            _interpreters["18000"] = new CTe18000Interpreter();
            
            _interpreters["18050"] = new CTe18050Interpreter();
            
            _interpreters["18100"] = new CTe18100Interpreter();
            
            _interpreters["18110"] = new CTe18110Interpreter();
            
            _interpreters["18120"] = new CTe18120Interpreter();
            
            _interpreters["18123"] = new CTe18123Interpreter();
            
            _interpreters["18126"] = new CTe18126Interpreter();
            
            _interpreters["19000"] = new CTe19000Interpreter();
            
            _interpreters["19100"] = new CTe19100Interpreter();
            
            _interpreters["19110"] = new CTe19110Interpreter();
            
            _interpreters["19111"] = new CTe19111Interpreter();
            
            _interpreters["20000"] = new CTe20000Interpreter();
            
            _interpreters["20500"] = new CTe20500Interpreter();
            
            _interpreters["20510"] = new CTe20510Interpreter();
            
            _interpreters["22000"] = new CTe22000Interpreter();
            
            _interpreters["22050"] = new CTe22050Interpreter();
            
            _interpreters["22052"] = new CTe22052Interpreter();
            
            _interpreters["22056"] = new CTe22056Interpreter();
            
            _interpreters["22100"] = new CTe22100Interpreter();
            
            _interpreters["22109"] = new CTe22109Interpreter();
            
            _interpreters["22110"] = new CTe22110Interpreter();
            
            _interpreters["22111"] = new CTe22111Interpreter();
            
            _interpreters["22112"] = new CTe22112Interpreter();
            
            _interpreters["22113"] = new CTe22113Interpreter();
            
            _interpreters["22200"] = new CTe22200Interpreter();
            
            _interpreters["22300"] = new CTe22300Interpreter();
            
            _interpreters["22310"] = new CTe22310Interpreter();
            
            // Listed among the codes in CTe11000Interpreter's choice message, although that check
            // builds node groups only for 15000 and 25000.
            _interpreters["23000"] = new CTe23000Interpreter();
            
            // Grouped as the <infCTeAnuEnt> child by CTe11000Interpreter.
            _interpreters["25000"] = new CTe25000Interpreter();
            
            _interpreters["25500"] = new CTe25500Interpreter();
            
            _interpreters["26000"] = new CTe26000Interpreter();
            
            _interpreters["50000"] = new CTe50000Interpreter();
            
            _interpreters["50100"] = new CTe50100Interpreter();
            
            _interpreters["50110"] = new CTe50110Interpreter();
            
            _interpreters["50150"] = new CTe50150Interpreter();
            
            _interpreters["50160"] = new CTe50160Interpreter();
            
            _interpreters["50200"] = new CTe50200Interpreter();
            
            _interpreters["50210"] = new CTe50210Interpreter();
            
            _interpreters["50240"] = new CTe50240Interpreter();
            
            _interpreters["50250"] = new CTe50250Interpreter();
            
            _interpreters["50270"] = new CTe50270Interpreter();
            
            _interpreters["50271"] = new CTe50271Interpreter();
            
            _interpreters["50280"] = new CTe50280Interpreter();
            
            _interpreters["50290"] = new CTe50290Interpreter();
            
            _interpreters["61000"] = new CTe61000Interpreter();
            
            _interpreters["61100"] = new CTe61100Interpreter();
            
            _interpreters["61150"] = new CTe61150Interpreter();
            
            _interpreters["61200"] = new CTe61200Interpreter();

            // ------ ADENDA 400 -----

            //Canc
            _interpreters["00000C"] = new CTe00000CancInterpreter(); 
            
            // Suffixed keys reuse numeric parts of the main layout without overwriting them,
            // because "00010C" and "00010" are different strings.
            _interpreters["00010C"] = new CTe00010CancInterpreter();
            
            // The "C" entries are separate objects from the "CI" entries below, so each variant
            // validates with its own rules.
            _interpreters["50000C"] = new CTe50000CancInterpreter();
            
            _interpreters["50100C"] = new CTe50100CancInterpreter();
            
            _interpreters["50150C"] = new CTe50150CancInterpreter();

            _interpreters["110000C"] = new CTe110000CancInterpreter();

            //Inut
            _interpreters["00000I"] = new CTe00000InutInterpreter(); 
            
            // CTe00010InutInterpreter requires a parent node with line number 0 and a previous
            // code found in "00000I".
            _interpreters["00010I"] = new CTe00010InutInterpreter();

            //Can e Inut
            _interpreters["00000CI"] = new CTe00000CanInuInterpreter();
            
            // Requires parent 00000, a previous code within "00000CI", and a non-empty next code
            // within "50100CI;50150CI".
            _interpreters["50000CI"] = new CTe50000CanInuInterpreter();
            
            // Parent must be 50000 and the previous code within "50000CI;50100CI", so these lines
            // may follow one another. The next code must be within "50100CI;50150CI;110000CI".
            _interpreters["50100CI"] = new CTe50100CanInuInterpreter();
            
            // Parent must be 50000. Up to ten such lines pass, because only a CountLine above 10
            // fails.
            _interpreters["50150CI"] = new CTe50150CanInuInterpreter();

            // Accepts a previous code within "00000CI;50100CI;50150CI". It must be the last line:
            // a non-empty Next fails.
            _interpreters["110000CI"] = new CTe110000CanInuInterpreter();
        }
    }
}
