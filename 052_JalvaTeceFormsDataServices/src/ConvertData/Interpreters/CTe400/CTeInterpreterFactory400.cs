namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	public class CTeInterpreterFactory400 : AbstractInterpreterFactory
	{
		/// <summary>
		/// Stays null until Instance is first read, and is written only inside the lock.
		/// </summary>
		private static CTeInterpreterFactory400 _instance;
		/// <summary>
		/// Once the factory exists, every call returns that same object, so all callers share one
		/// _interpreters map.
		/// </summary>
		public static CTeInterpreterFactory400 Instance
		{
			get
			{
				// Without the lock, two threads could both find _instance null and each build a
				// factory, and callers would end up with different maps.
				lock(_lock)
				{
					// The assignment inside ?? runs only while _instance is null. The first call
					// creates and stores the factory, and each later call returns the stored
					// object.
					return _instance ?? (_instance = new CTeInterpreterFactory400());
				}
			}
		}

		/// <summary>
		/// Being protected, it keeps outside code from creating instances, so that code must go
		/// through Instance. It does no work and leaves all registration to RegisterAll.
		/// </summary>
		protected CTeInterpreterFactory400()
		{
		}

		/// <summary>
		/// Each key is written exactly once in this method, so no entry here overwrites another.
		/// Keys are compared as exact strings, so "00000", "00000C", "00000I" and "00000CI" are
		/// four unrelated entries, each with its own interpreter class.
		/// </summary>
		public override void RegisterAll()
		{
			// Leading zeros are part of the key: "0" or "000" is a different string from "00000"
			// and does not select this entry.
			_interpreters["00000"] = new CTe00000Interpreter();
			_interpreters["00001"] = new CTe00001Interpreter();
			_interpreters["10000"] = new CTe10000Interpreter();

			// The blank lines only group entries by their first two digits for reading. No key
			// repeats, so the order of these assignments does not change which interpreter a key
			// holds.
			_interpreters["11000"] = new CTe11000Interpreter();
			_interpreters["11100"] = new CTe11100Interpreter();
			_interpreters["11110"] = new CTe11110Interpreter();
			_interpreters["11120"] = new CTe11120Interpreter();
			_interpreters["11121"] = new CTe11121Interpreter();
			_interpreters["11200"] = new CTe11200Interpreter();
			_interpreters["11210"] = new CTe11210Interpreter();
			_interpreters["11211"] = new CTe11211Interpreter();
			_interpreters["11220"] = new CTe11220Interpreter();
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

			// Codes are not contiguous. In this group 14460 to 14490 step by 2, while 14300 and
			// 14305 are 5 apart, and a code that is not listed, such as 14301, has no entry at
			// all.
			_interpreters["14000"] = new CTe14000Interpreter();
			_interpreters["14100"] = new CTe14100Interpreter();
			_interpreters["14120"] = new CTe14120Interpreter();
			_interpreters["14145"] = new CTe14145Interpreter();
			_interpreters["14160"] = new CTe14160Interpreter();
			_interpreters["14190"] = new CTe14190Interpreter();
			_interpreters["14200"] = new CTe14200Interpreter();
			_interpreters["14210"] = new CTe14210Interpreter();
			_interpreters["14220"] = new CTe14220Interpreter();
			_interpreters["14300"] = new CTe14300Interpreter();
			_interpreters["14305"] = new CTe14305Interpreter();
			_interpreters["14400"] = new CTe14400Interpreter();
			_interpreters["14450"] = new CTe14450Interpreter();
			_interpreters["14460"] = new CTe14460Interpreter();
			_interpreters["14462"] = new CTe14462Interpreter();
			_interpreters["14464"] = new CTe14464Interpreter();
			_interpreters["14466"] = new CTe14466Interpreter();
			_interpreters["14468"] = new CTe14468Interpreter();
			_interpreters["14470"] = new CTe14470Interpreter();
			_interpreters["14472"] = new CTe14472Interpreter();
			_interpreters["14474"] = new CTe14474Interpreter();
			_interpreters["14476"] = new CTe14476Interpreter();
			_interpreters["14478"] = new CTe14478Interpreter();
			_interpreters["14480"] = new CTe14480Interpreter();
			_interpreters["14482"] = new CTe14482Interpreter();
			_interpreters["14484"] = new CTe14484Interpreter();
			_interpreters["14486"] = new CTe14486Interpreter();
			_interpreters["14488"] = new CTe14488Interpreter();
			_interpreters["14490"] = new CTe14490Interpreter();
			_interpreters["14505"] = new CTe14505Interpreter();
			_interpreters["14510"] = new CTe14510Interpreter();
			_interpreters["14900"] = new CTe14900Interpreter();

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
			_interpreters["15290"] = new CTe15290Interpreter();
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
			_interpreters["22200"] = new CTe22200Interpreter();
			_interpreters["22300"] = new CTe22300Interpreter();
			_interpreters["22310"] = new CTe22310Interpreter();

			_interpreters["23000"] = new CTe23000Interpreter();

			_interpreters["25500"] = new CTe25500Interpreter();

			_interpreters["26000"] = new CTe26000Interpreter();

			// The digits 50000, 50100 and 50150 also appear below with C and CI suffixes, so each
			// of those three codes has three separate entries.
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
			_interpreters["50295"] = new CTe50295Interpreter();

			_interpreters["61000"] = new CTe61000Interpreter();
			_interpreters["61100"] = new CTe61100Interpreter();
			_interpreters["61150"] = new CTe61150Interpreter();
			_interpreters["61200"] = new CTe61200Interpreter();

			// A trailing C gives a key separate from the plain code, so "00000C" holds
			// CTe00000CancInterpreter while "00000" keeps CTe00000Interpreter. Some suffixed codes
			// have no plain twin: "00010C" is registered, but "00010" is not.
			_interpreters["00000C"] = new CTe00000CancInterpreter();
			_interpreters["00010C"] = new CTe00010CancInterpreter();
			_interpreters["50000C"] = new CTe50000CancInterpreter();
			_interpreters["50100C"] = new CTe50100CancInterpreter();
			_interpreters["50150C"] = new CTe50150CancInterpreter();

			// This key has six digits before its suffix, unlike the five-digit keys elsewhere, so
			// it only matches the exact string "110000C". No plain "110000" entry exists.
			_interpreters["110000C"] = new CTe110000CancInterpreter();

			_interpreters["00000I"] = new CTe00000InutInterpreter();
			_interpreters["00010I"] = new CTe00010InutInterpreter();

			// CI is a two-letter suffix, so "00000CI" is distinct from both "00000C" and "00000I".
			// The CI codes are the C codes without 00010: 00000, 50000, 50100, 50150 and 110000.
			_interpreters["00000CI"] = new CTe00000CanInuInterpreter();
			_interpreters["50000CI"] = new CTe50000CanInuInterpreter();
			_interpreters["50100CI"] = new CTe50100CanInuInterpreter();
			_interpreters["50150CI"] = new CTe50150CanInuInterpreter();
			_interpreters["110000CI"] = new CTe110000CanInuInterpreter();
		}

		/// <summary>
		/// Its only use is as the lock object for Instance. Static field initializers run before
		/// any static member is used, so it is set even though it is declared after Instance. A
		/// lock on null would throw ArgumentNullException.
		/// </summary>
		private static object _lock = new object();
	}
}
