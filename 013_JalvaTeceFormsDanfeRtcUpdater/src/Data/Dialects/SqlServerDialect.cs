/*
 * Supplies the SQL Server SQL for the IDbDialect contract with @NAME placeholders. Of the three
 * dialects, it is the only one that reads and writes the landscape and without-delivery formulary
 * columns. The class is not sealed, and Provider and SelectLatestDocumentXmlSql are virtual. A
 * subclass can therefore report another provider and a different latest-row query while reusing
 * every other statement.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects
{
    public class SqlServerDialect : IDbDialect
    {
        /// <summary>
        /// CreateParameter and AppendInClause pass this property to the helper, so overriding it
        /// also changes how their parameters are built.
        /// </summary>
        public virtual DbProviderKind Provider { get { return DbProviderKind.SqlServer; } }
        /// <summary>
        /// Up to 1000 ids fit in one IN clause. For example, 2500 ids take three clauses of 1000,
        /// 1000 and 500.
        /// </summary>
        public int MaxIdsPerInClause { get { return 1000; } }
        public IDbDataParameter CreateParameter(IDbCommand command, string name, object value) { return DialectParameterHelper.CreateNamed(command, Provider, name, value); }
        public string AppendInClause(IDbCommand command, string parameterBaseName, IList<long> ids) { return DialectParameterHelper.AppendNamedInClause(command, Provider, parameterBaseName, ids); }
        public string SelectFormularyColumnsSql
        {
            get
            {
                // The two longest column names are aliased to WDWP_LS and WDWI_LS, the same
                // aliases the Oracle and Informix queries give their NULL columns.
                return @"
                SELECT F.ID, F.NDDJOBID, J.JOBNAME, J.JOBKEY, J.KIND, F.PATH, F.NUMBERITEMS, F.DANFE, F.NORDER, F.PARENTID,
                       F.CONTINGENCYPATH, F.NITEMSCONTING, F.LANDSCAPEPATH, F.LANDSCAPENUMBERITEMS,
                       F.WITHOUTDELIVERYORWITHDRAWPATH, F.WITHOUTDELIVERYORWITHDRAWITENS,
                       F.WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE AS WDWP_LS,
                       F.WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE AS WDWI_LS, J.DYNAMICFIELDID,
                       F.COLDCONNECTIONID
                FROM TBFORMULARY F INNER JOIN TBNDDJOB J ON J.ID = F.NDDJOBID";
            }
        }
        /// <summary>
        /// These flags are true because the select and update here use the real landscape and
        /// without-delivery columns.
        /// </summary>
        public bool SupportsLandscapeFormularyColumns { get { return true; } }
        public bool SupportsWithoutDeliveryFormularyColumns { get { return true; } }
        /// <summary>
        /// Eleven placeholders appear here, the ten SET columns plus ID. Each one needs a parameter
        /// with a matching name.
        /// </summary>
        public string UpdateFormularySql { get { return "UPDATE TBFORMULARY SET PATH=@PATH, NUMBERITEMS=@NUMBERITEMS, CONTINGENCYPATH=@CONTINGENCYPATH, NITEMSCONTING=@NITEMSCONTING, LANDSCAPEPATH=@LANDSCAPEPATH, LANDSCAPENUMBERITEMS=@LANDSCAPENUMBERITEMS, WITHOUTDELIVERYORWITHDRAWPATH=@WITHOUTDELIVERYORWITHDRAWPATH, WITHOUTDELIVERYORWITHDRAWITENS=@WITHOUTDELIVERYORWITHDRAWITENS, WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE=@WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE, WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE=@WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE WHERE ID=@ID"; } }
        public string UpdateEntryXmlSql { get { return "UPDATE TBNDDJOB SET ENTRYXML = @ENTRYXML WHERE ID = @ID"; } }
        public string ClearDynamicFieldIdSql { get { return "UPDATE TBNDDJOB SET DYNAMICFIELDID = NULL WHERE ID = @ID"; } }
        public string RestoreDynamicFieldIdSql { get { return "UPDATE TBNDDJOB SET DYNAMICFIELDID = @DYNAMICFIELDID WHERE ID = @ID"; } }
        public string SelectParametersXmlSql { get { return "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = @TYPE"; } }
        public string InsertParametersSql { get { return "INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES (@TYPE, @PARAMETERSXML)"; } }
        public string UpdateParametersSql { get { return "UPDATE TBPARAMETERS SET PARAMETERSXML = @PARAMETERSXML WHERE TYPE = @TYPE"; } }
        /// <summary>
        /// TOP 1 with ORDER BY ID DESC returns the job's row with the highest ID, or no row when
        /// the job has none.
        /// </summary>
        public virtual string SelectLatestDocumentXmlSql { get { return "SELECT TOP 1 DOCUMENTXML FROM TBPROCESSEDDOCUMENT WHERE NDDJOBID = @JOBID ORDER BY ID DESC"; } }
        public string InsertCacheUpdateEventSql { get { return "INSERT INTO TBCACHEUPDATES (ENTITYID, ENTITYKIND, OPERATIONKIND, INSTANCEID, CREATEDATE) VALUES (@ENTITYID, @ENTITYKIND, @OPERATIONKIND, @INSTANCEID, @CREATEDATE)"; } }
        public string SelectMaskFileSql { get { return "SELECT ARQUIVO FROM MASCARAS WHERE NOME = @NOME"; } }
        public string UpdateMaskFileSql { get { return "UPDATE MASCARAS SET ARQUIVO = @ARQUIVO, DATA = @DATA WHERE NOME = @NOME"; } }
        public string InsertMaskFileSql { get { return "INSERT INTO MASCARAS (NOME, ARQUIVO, DATA, DESCRICAO) VALUES (@NOME, @ARQUIVO, @DATA, @DESCRICAO)"; } }
        /// <summary>
        /// NEWNOME and OLDNOME separate the name being set from the current name matched in WHERE.
        /// </summary>
        public string RenameAndCompileMaskSql { get { return "UPDATE MASCARAS SET NOME = @NEWNOME, ARQUIVO = @ARQUIVO, DATA = @DATA WHERE NOME = @OLDNOME"; } }
        public string DeleteMaskSql { get { return "DELETE FROM MASCARAS WHERE NOME = @NOME"; } }
        /// <summary>
        /// tableName goes into the statement as text, not as a parameter. The seven values are
        /// bound by name.
        /// </summary>
        public string InsertPublishingSql(string tableName) { return "INSERT INTO " + tableName + " (FILENAME, DOCUMENTDATA, KIND, JOBKEY, PUBLISHDATE, USERNAME, STATUS) VALUES (@FILENAME, @DOCUMENTDATA, @KIND, @JOBKEY, @PUBLISHDATE, @USERNAME, @STATUS)"; }
    }
}
