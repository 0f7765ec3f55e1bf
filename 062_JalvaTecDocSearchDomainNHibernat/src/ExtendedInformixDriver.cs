/*
 * Informix driver that, before a command runs, replaces the skip and first placeholders with the
 * literal values of the leading parameters and removes those parameters.
 */
using IBM.Data.Informix;
using NHibernate.Driver;
using System;
using System.Data;
using System.Data.Common;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class ExtendedInformixDriver : IfxDriver
    {
        public override void AdjustCommand(DbCommand command)
        {
            // Skip is handled before first and each step takes Parameters[0], so the skip value
            // must lead, then the first value; e.g. skip ? first ? with 20 and 10 becomes skip 20
            // first 10.
            if (command.CommandText.Contains("skip ?"))
            {
                var outParam = (IfxParameter)command.Parameters[0];
                command.CommandText = command.CommandText.Replace("skip ?", "skip " + outParam.Value?.ToString());
                // Removing the inlined parameter shifts the others down, so the next placeholder's
                // value is again at index 0.
                command.Parameters.RemoveAt(0);
            }

            if (command.CommandText.Contains("first ?"))
            {
                var outParam = (IfxParameter)command.Parameters[0];
                command.CommandText = command.CommandText.Replace("first ?", "first " + outParam.Value?.ToString());
                command.Parameters.RemoveAt(0);
            }

        }
    }
}
