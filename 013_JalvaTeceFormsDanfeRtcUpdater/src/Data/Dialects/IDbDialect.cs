using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects
{
    /// <summary>
    /// SQL dialect for one RDBMS.  Each provider isolates the column /
    /// parameter / function / limit differences so the DAO classes only need
    /// to ask "what SQL do I run?" instead of "what SQL does Oracle / MS-SQL
    /// accept?".
    /// </summary>
    public interface IDbDialect
    {
        DbProviderKind Provider { get; }

        /// <summary>
        /// Upper bound on IDs one IN clause may hold; callers with longer lists split them into
        /// batches of at most this many before calling AppendInClause.
        /// </summary>
        int MaxIdsPerInClause { get; }

        IDbDataParameter CreateParameter(IDbCommand command, string name, object value);

        /// <summary>
        /// Adds one bound parameter per ID to the command, named from parameterBaseName, and
        /// returns the SQL IN-list text that references them.
        /// </summary>
        string AppendInClause(IDbCommand command, string parameterBaseName, IList<long> ids);

        string SelectFormularyColumnsSql { get; }

        bool SupportsLandscapeFormularyColumns { get; }

        bool SupportsWithoutDeliveryFormularyColumns { get; }

        string UpdateFormularySql { get; }

        string UpdateEntryXmlSql { get; }

        string ClearDynamicFieldIdSql { get; }

        string RestoreDynamicFieldIdSql { get; }

        string SelectParametersXmlSql { get; }

        string InsertParametersSql { get; }

        string UpdateParametersSql { get; }

        string InsertCacheUpdateEventSql { get; }

        string SelectLatestDocumentXmlSql { get; }

        string SelectMaskFileSql { get; }

        string UpdateMaskFileSql { get; }

        string InsertMaskFileSql { get; }

        string RenameAndCompileMaskSql { get; }

        string DeleteMaskSql { get; }

        /// <summary>
        /// The table name is taken as an argument, so one statement shape serves several publishing
        /// tables.
        /// </summary>
        string InsertPublishingSql(string tableName);
    }
}
