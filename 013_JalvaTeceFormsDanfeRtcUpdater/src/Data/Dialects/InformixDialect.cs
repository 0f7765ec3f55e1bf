/*
 * Supplies the Informix SQL for the IDbDialect contract. Every statement uses positional ?
 * placeholders, so values bind in the order parameters are added to the command, not by name.
 * Columns this schema lacks come back as typed NULLs, and both Supports flags report that those
 * columns hold no data.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects
{
    public sealed class InformixDialect : IDbDialect
    {
        public DbProviderKind Provider { get { return DbProviderKind.Informix; } }
        /// <summary>
        /// This is the largest number of ids one IN clause may hold. For example, 1200 ids need
        /// three clauses of 500, 500 and 200.
        /// </summary>
        public int MaxIdsPerInClause { get { return 500; } }
        public IDbDataParameter CreateParameter(IDbCommand command, string name, object value) { return DialectParameterHelper.CreateNamed(command, Provider, name, value); }
        public string AppendInClause(IDbCommand command, string parameterBaseName, IList<long> ids) { return DialectParameterHelper.AppendPositionalInClause(command, Provider, parameterBaseName, ids); }
        public string SelectFormularyColumnsSql
        {
            get
            {
                // The CAST(NULL ...) columns keep the same names and count as the SQL Server
                // query, so one reader can consume any dialect's result.
                return @"
                SELECT F.ID, F.NDDJOBID, J.JOBNAME, J.JOBKEY, J.KIND, F.PATH, F.NUMBERITEMS, F.DANFE, F.NORDER, F.PARENTID,
                       F.CONTINGENCYPATH, F.NITEMSCONTING,
                       CAST(NULL AS VARCHAR(255)) AS LANDSCAPEPATH,
                       CAST(NULL AS INTEGER) AS LANDSCAPENUMBERITEMS,
                       CAST(NULL AS VARCHAR(255)) AS WITHOUTDELIVERYORWITHDRAWPATH,
                       CAST(NULL AS INTEGER) AS WITHOUTDELIVERYORWITHDRAWITENS,
                       CAST(NULL AS VARCHAR(255)) AS WDWP_LS,
                       CAST(NULL AS INTEGER) AS WDWI_LS, J.DYNAMICFIELDID,
                       F.COLDCONNECTIONID
                FROM TBFORMULARY F INNER JOIN TBNDDJOB J ON J.ID = F.NDDJOBID";
            }
        }
        public bool SupportsLandscapeFormularyColumns { get { return false; } }
        public bool SupportsWithoutDeliveryFormularyColumns { get { return false; } }
        /// <summary>
        /// Parameters must be added as PATH, NUMBERITEMS, CONTINGENCYPATH, NITEMSCONTING, then ID.
        /// The landscape and without-delivery columns are not written.
        /// </summary>
        public string UpdateFormularySql { get { return "UPDATE TBFORMULARY SET PATH=?, NUMBERITEMS=?, CONTINGENCYPATH=?, NITEMSCONTING=? WHERE ID=?"; } }
        public string UpdateEntryXmlSql { get { return "UPDATE TBNDDJOB SET ENTRYXML = ? WHERE ID = ?"; } }
        public string ClearDynamicFieldIdSql { get { return "UPDATE TBNDDJOB SET DYNAMICFIELDID = NULL WHERE ID = ?"; } }
        public string RestoreDynamicFieldIdSql { get { return "UPDATE TBNDDJOB SET DYNAMICFIELDID = ? WHERE ID = ?"; } }
        public string SelectParametersXmlSql { get { return "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = ?"; } }
        public string InsertParametersSql { get { return "INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES (?, ?)"; } }
        /// <summary>
        /// The value comes before the key here, which is the reverse of InsertParametersSql, so the
        /// two statements need different parameter orders.
        /// </summary>
        public string UpdateParametersSql { get { return "UPDATE TBPARAMETERS SET PARAMETERSXML = ? WHERE TYPE = ?"; } }
        /// <summary>
        /// FIRST 1 after ORDER BY ID DESC gives the row with the highest ID for the job, or no row
        /// when the job has none.
        /// </summary>
        public string SelectLatestDocumentXmlSql { get { return "SELECT FIRST 1 DOCUMENTXML FROM TBPROCESSEDDOCUMENT WHERE NDDJOBID = ? ORDER BY ID DESC"; } }
        public string InsertCacheUpdateEventSql { get { return "INSERT INTO TBCACHEUPDATES (ENTITYID, ENTITYKIND, OPERATIONKIND, INSTANCEID, CREATEDATE) VALUES (?, ?, ?, ?, ?)"; } }
        public string SelectMaskFileSql { get { return "SELECT ARQUIVO FROM MASCARAS WHERE NOME = ?"; } }
        public string UpdateMaskFileSql { get { return "UPDATE MASCARAS SET ARQUIVO = ?, DATA = ? WHERE NOME = ?"; } }
        public string InsertMaskFileSql { get { return "INSERT INTO MASCARAS (NOME, ARQUIVO, DATA, DESCRICAO) VALUES (?, ?, ?, ?)"; } }
        /// <summary>
        /// The four placeholders take the new name, file, date, and then the current name used in
        /// WHERE.
        /// </summary>
        public string RenameAndCompileMaskSql { get { return "UPDATE MASCARAS SET NOME = ?, ARQUIVO = ?, DATA = ? WHERE NOME = ?"; } }
        public string DeleteMaskSql { get { return "DELETE FROM MASCARAS WHERE NOME = ?"; } }
        /// <summary>
        /// The table name is spliced into the text rather than bound. The seven values bind in the
        /// listed column order.
        /// </summary>
        public string InsertPublishingSql(string tableName) { return "INSERT INTO " + tableName + " (FILENAME, DOCUMENTDATA, KIND, JOBKEY, PUBLISHDATE, USERNAME, STATUS) VALUES (?, ?, ?, ?, ?, ?, ?)"; }
    }
}
