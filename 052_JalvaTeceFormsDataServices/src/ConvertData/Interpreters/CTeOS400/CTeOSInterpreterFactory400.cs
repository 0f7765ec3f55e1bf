/*
 * Keeps one process-wide instance of the interpreter factory for this line layout. It fills the
 * inherited _interpreters table with one interpreter object per line code. Instance creates that
 * object lazily under a lock. RegisterAll is a separate step that assigns a new interpreter under
 * each code key, and each key matches the name_current_line the interpreter reports in its errors.
 * Since a key holds a single object, state such as CTe10000Interpreter.DocumentNumber lives on
 * that one instance.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	public class CTeOSInterpreterFactory400 : AbstractInterpreterFactory
	{
		/// <summary>
		/// Null until Instance is first read; it is written only inside the lock.
		/// </summary>
		private static CTeOSInterpreterFactory400 _instance;

		/// <summary>
		/// The static lock object that guards creation of _instance, shared by every thread that
		/// reads Instance.
		/// </summary>
		private static object _lock = new object();

		public static CTeOSInterpreterFactory400 Instance
		{
			get
			{
				// The lock is taken on every read, not only the first. Two threads racing on the
				// first read therefore get the same object, at the cost of a lock per access.
				lock (_lock)
				{
					if (_instance == null)
					{
						_instance = new CTeOSInterpreterFactory400();
					}
					return _instance;
				}
			}
		}

		/// <summary>
		/// Protected, so code outside this class and its subclasses must go through Instance; a
		/// subclass can still construct its own object.
		/// </summary>
		protected CTeOSInterpreterFactory400()
		{
		}

		/// <summary>
		/// Neither the constructor nor Instance calls this, so the table holds no entries from this
		/// class until RegisterAll runs. Each call assigns a freshly created interpreter under
		/// every listed key.
		/// </summary>
		public override void RegisterAll()
		{
			// Keys are zero-padded code strings matching each interpreter's name_current_line,
			// whereas node LineNumber values are ints; 00001, for example, is LineNumber 1.
			_interpreters["00000"] = new CTe00000Interpreter();
			_interpreters["00001"] = new CTe00001Interpreter();
			// This is the entry whose DocumentNumber Check copies into the static
			// CurrentDocumentNumber.
			_interpreters["10000"] = new CTe10000Interpreter();
			_interpreters["11000"] = new CTe11000Interpreter();
			_interpreters["11100"] = new CTe11100Interpreter();
			_interpreters["11110"] = new CTe11110Interpreter();
			_interpreters["11200"] = new CTe11200Interpreter();
			_interpreters["11300"] = new CTe11300Interpreter();
			_interpreters["11340"] = new CTe11340Interpreter();
			_interpreters["11350"] = new CTe11350Interpreter();
			_interpreters["12000"] = new CTe12000Interpreter();
			_interpreters["12010"] = new CTe12010Interpreter();
			_interpreters["12500"] = new CTe12500Interpreter();
			_interpreters["12510"] = new CTe12510Interpreter();
			_interpreters["13000"] = new CTe13000Interpreter();
			_interpreters["14000"] = new CTe14000Interpreter();
			_interpreters["14100"] = new CTe14100Interpreter();
			_interpreters["14120"] = new CTe14120Interpreter();
			_interpreters["14145"] = new CTe14145Interpreter();
			_interpreters["14190"] = new CTe14190Interpreter();
			_interpreters["14200"] = new CTe14200Interpreter();
			_interpreters["14210"] = new CTe14210Interpreter();
			_interpreters["14300"] = new CTe14300Interpreter();
			_interpreters["14400"] = new CTe14400Interpreter();
			_interpreters["14500"] = new CTe14500Interpreter();
			_interpreters["15000"] = new CTe15000Interpreter();
			_interpreters["15100"] = new CTe15100Interpreter();
			_interpreters["15110"] = new CTe15110Interpreter();
			_interpreters["15200"] = new CTe15200Interpreter();
			_interpreters["15300"] = new CTe15300Interpreter();
			_interpreters["15400"] = new CTe15400Interpreter();
			_interpreters["16000"] = new CTe16000Interpreter();
			_interpreters["16200"] = new CTe16200Interpreter();
			_interpreters["16400"] = new CTe16400Interpreter();
			_interpreters["17000"] = new CTe17000Interpreter();
			_interpreters["22000"] = new CTe22000Interpreter();
			_interpreters["22100"] = new CTe22100Interpreter();
			_interpreters["22200"] = new CTe22200Interpreter();
			_interpreters["22230"] = new CTe22230Interpreter();
			_interpreters["22260"] = new CTe22260Interpreter();
			_interpreters["23100"] = new CTe23100Interpreter();
			_interpreters["23200"] = new CTe23200Interpreter();
			_interpreters["24000"] = new CTe24000Interpreter();
			_interpreters["25500"] = new CTe25500Interpreter();
			_interpreters["26000"] = new CTe26000Interpreter();
			_interpreters["50000"] = new CTe50000Interpreter();
			_interpreters["50100"] = new CTe50100Interpreter();
			_interpreters["50110"] = new CTe50110Interpreter();
			_interpreters["50150"] = new CTe50150Interpreter();
			_interpreters["50160"] = new CTe50160Interpreter();
			_interpreters["50200"] = new CTe50200Interpreter();
			_interpreters["50240"] = new CTe50240Interpreter();
			_interpreters["50250"] = new CTe50250Interpreter();
			_interpreters["50260"] = new CTe50260Interpreter();
			_interpreters["50270"] = new CTe50270Interpreter();
			_interpreters["50271"] = new CTe50271Interpreter();
			_interpreters["50280"] = new CTe50280Interpreter();
			_interpreters["50290"] = new CTe50290Interpreter();
			_interpreters["61000"] = new CTe61000Interpreter();
			_interpreters["61100"] = new CTe61100Interpreter();
			_interpreters["61150"] = new CTe61150Interpreter();
			_interpreters["61200"] = new CTe61200Interpreter();
		}
	}
}
