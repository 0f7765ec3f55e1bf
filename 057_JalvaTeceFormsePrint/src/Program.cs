/*
 * Starts the ePrint manager service once, and writes the message of any exception it throws to the
 * Windows event log rather than letting the process crash.
 */
using JalvaTec.eForms.EPrint.Core.Services;
using System.Runtime.ExceptionServices;

namespace JalvaTec.eForms.ePrint
{
    class Program
    {
        static EPrintManagerService fp = new EPrintManagerService();

        /// <summary>
        /// Lets the catch below also receive corrupted-state exceptions, such as access violations,
        /// which .NET Framework otherwise keeps from managed handlers.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        static void Main(string[] args)
        {
            try
            {
                fp.StartService();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("JalvaTec ePrint", ex.Message);
            }
        }
    }
}
