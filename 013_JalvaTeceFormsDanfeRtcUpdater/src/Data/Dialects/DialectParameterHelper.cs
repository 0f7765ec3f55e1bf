/*
 * Builds the SQL IN list for a batch of ids and adds one parameter per id to the command as it
 * goes. In named form, base "JID" with three ids and prefix p gives "IN (pJID0,pJID1,pJID2)". In
 * positional form the same call gives "IN (?,?,?)".
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects
{
    internal static class DialectParameterHelper
    {
        /// <summary>
        /// Delegates to the connection factory so the parameter object suits the provider.
        /// </summary>
        public static IDbDataParameter CreateNamed(IDbCommand command, DbProviderKind provider, string name, object value) =>
            DbConnectionFactory.CreateParameter(command, provider, name, value);

        public static string AppendNamedInClause(
            IDbCommand command,
            DbProviderKind provider,
            string parameterBaseName,
            IList<long> ids)
        {
            var prefix = DbConnectionFactory.ParameterPrefix(provider);
            var sb = new StringBuilder("IN (");
            for (var i = 0; i < ids.Count; i++)
            {
                if (i > 0) sb.Append(',');
                var pname = parameterBaseName + i;
                sb.Append(prefix).Append(pname);
                command.Parameters.Add(CreateNamed(command, provider, pname, ids[i]));
            }

            sb.Append(')');
            return sb.ToString();
        }

        /// <summary>
        /// The '?' marks carry no names, so each id is bound by the order of the Add calls, which
        /// follows the list order. An empty list yields "IN ()" with no parameters; the repository
        /// only passes non-empty batches from SqlIdBatch.
        /// </summary>
        public static string AppendPositionalInClause(
            IDbCommand command,
            DbProviderKind provider,
            string parameterBaseName,
            IList<long> ids)
        {
            var sb = new StringBuilder("IN (");
            for (var i = 0; i < ids.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append('?');
                command.Parameters.Add(CreateNamed(command, provider, parameterBaseName + i, ids[i]));
            }

            sb.Append(')');
            return sb.ToString();
        }
    }
}
