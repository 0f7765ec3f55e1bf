/*
 * SQL templates for reading documents from a local table and a linked-server table as one result
 * set, counting rows across both, and reading one request row by its id. Each template is a
 * composite format string: its placeholders are filled with string.Format before the SQL can run.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Util;
using System;
using System.Data.Common;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe de Conexão com a Base de Dados
    /// </summary>
    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO, IDatabaseDAO
    {
        #region Constante

        /// <summary>
        /// Pages through both tables at once with UNION ALL, numbering the merged rows with
        /// ROW_NUMBER ordered by {0}. {1} is the local table and {5} the linked one. {2} goes after
        /// both FROM clauses, while {3} and {4} apply only to the local and the linked side. The
        /// text columns are given one collation (Latin1_General_CI_AS) so the two sides can be
        /// combined without a collation conflict. FROMLINKEDSERVER is 'false' or 'true' to show
        /// where a row came from, and the linked side always returns 0 for CNPJ_TRANSP_SEC.
        /// Numbering starts at 1 and both bounds are inclusive, so {6}=11 and {7}=20 returns the
        /// second page of ten.
        /// </summary>
        private static readonly string SqlRetrieveMultipleDatabase = @"SELECT * FROM (SELECT *, ROW_NUMBER() OVER (ORDER BY {0}) AS ROWINDEX FROM (SELECT
                [OID],[IDE_SERIE],[IDE_NNF],[IDE_DEMI],
                [EMIT_CNPJ] collate Latin1_General_CI_AS [EMIT_CNPJ],
                [DEST_CNPJ] collate Latin1_General_CI_AS [DEST_CNPJ],
                [DEST_CPF] collate Latin1_General_CI_AS [DEST_CPF],
                [IDE_CUF] collate Latin1_General_CI_AS [IDE_CUF],
                [IDE_MOD] collate Latin1_General_CI_AS [IDE_MOD],
                [IDE_CNF],
                [EMIT_IE] collate Latin1_General_CI_AS [EMIT_IE],
                [DEST_IE] collate Latin1_General_CI_AS [DEST_IE],
                [DEST_ENDERDEST_UF] collate Latin1_General_CI_AS [DEST_ENDERDEST_UF],
                [TOTAL_ICMSTOT_VBC],[TOTAL_ICMSTOT_VBCST],[TOTAL_ICMSTOT_VPROD],[TOTAL_ICMSTOT_VICMS],[TOTAL_ICMSTOT_VST],[TOTAL_ISSQNTOT_VBC],
                [TRANSP_TRANSPORTA_CNPJ] collate Latin1_General_CI_AS [TRANSP_TRANSPORTA_CNPJ],
                [TRANSP_IE] collate Latin1_General_CI_AS [TRANSP_IE],
                [TRANSP_VEICTRANSP_PLACA] collate Latin1_General_CI_AS [TRANSP_VEICTRANSP_PLACA],
                [IDE_ID] collate Latin1_General_CI_AS [IDE_ID],
                [IDE_TPEMIS] collate Latin1_General_CI_AS [IDE_TPEMIS],
                [STATUSNFE],
                [XML_AUT] collate Latin1_General_CI_AS [XML_AUT],
                [XML_CANC] collate Latin1_General_CI_AS [XML_CANC],
                [XML_NFE] collate Latin1_General_CI_AS [XML_NFE],
                [XML_DADOSADIC] collate Latin1_General_CI_AS [XML_DADOSADIC],
                [DOC_NFE] collate Latin1_General_CI_AS [DOC_NFE],
                [DocSequence],
                [EXTRADOCS] collate Latin1_General_CI_AS [EXTRADOCS],
                [IDE_ID_RELATED] collate Latin1_General_CI_AS [IDE_ID_RELATED],
                [HashCode],
                [MascaraID] collate Latin1_General_CI_AS [MascaraID],
                [CNPJ_TRANSP_SEC], 'false' AS FROMLINKEDSERVER FROM {1} (NOLOCK) {2} {3} UNION ALL SELECT [OID],[IDE_SERIE],[IDE_NNF],[IDE_DEMI],
                [EMIT_CNPJ] collate Latin1_General_CI_AS,
                [DEST_CNPJ] collate Latin1_General_CI_AS,
                [DEST_CPF] collate Latin1_General_CI_AS,
                [IDE_CUF] collate Latin1_General_CI_AS,
                [IDE_MOD] collate Latin1_General_CI_AS,
                [IDE_CNF],
                [EMIT_IE] collate Latin1_General_CI_AS,
                [DEST_IE] collate Latin1_General_CI_AS,
                [DEST_ENDERDEST_UF] collate Latin1_General_CI_AS,
                [TOTAL_ICMSTOT_VBC],[TOTAL_ICMSTOT_VBCST],[TOTAL_ICMSTOT_VPROD],[TOTAL_ICMSTOT_VICMS],[TOTAL_ICMSTOT_VST],[TOTAL_ISSQNTOT_VBC],
                [TRANSP_TRANSPORTA_CNPJ] collate Latin1_General_CI_AS,
                [TRANSP_IE] collate Latin1_General_CI_AS,
                [TRANSP_VEICTRANSP_PLACA] collate Latin1_General_CI_AS,
                [IDE_ID] collate Latin1_General_CI_AS,
                [IDE_TPEMIS] collate Latin1_General_CI_AS,
                [STATUSNFE],
                [XML_AUT] collate Latin1_General_CI_AS,
                [XML_CANC] collate Latin1_General_CI_AS,
                [XML_NFE] collate Latin1_General_CI_AS,
                [XML_DADOSADIC] collate Latin1_General_CI_AS,
                [DOC_NFE] collate Latin1_General_CI_AS,
                [DocSequence],
                [EXTRADOCS]  collate Latin1_General_CI_AS,              
                [IDE_ID_RELATED] collate Latin1_General_CI_AS,
                [HashCode],
                [MascaraID] collate Latin1_General_CI_AS,
                0 AS CNPJ_TRANSP_SEC, 'true' AS FROMLINKEDSERVER FROM {5} (NOLOCK) {2} {4}) AS TBNUMBER) AS TBFINAL WHERE ROWINDEX >= {6} AND ROWINDEX <= {7}";

        /// <summary>
        /// Adds the row counts of table {0} and table {3}, with the same {1} and {2} applied to
        /// both. If each side has 40 matching rows, the result is 80.
        /// </summary>
        private static readonly string SqlRetrieveCountMultipleTables = "SELECT SUM(C) FROM (SELECT COUNT(*) AS C FROM {0} {1} {2} UNION ALL SELECT COUNT(*) AS C FROM {3} {1} {2}) AS T";
        /// <summary>
        /// Returns OID plus the column list {0} from table {1} and from table {4}, with {2} and {3}
        /// applied to both. Rows from {1} get an empty FROMLINKEDSERVER and rows from {4} get
        /// 'true'.
        /// </summary>
        private static readonly string SqlRetrieveDataToRequestMultipleDatabase = @"SELECT OID, {0}, '' AS FROMLINKEDSERVER FROM {1} {2} {3} UNION ALL SELECT OID, {0}, 'true' AS FROMLINKEDSERVER FROM {4} {2} {3}";

        #endregion Constante

        /// <summary>
        /// {0} takes the provider's parameter prefix, as the other formatters in this class do, so
        /// REQUESTID is passed as a bound parameter rather than written into the SQL.
        /// </summary>
        private static readonly string SqlFindDlReqById = @"SELECT REQUESTID, REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA,
                REQUESTDISTRIBUTED FROM TBREQUEST WHERE REQUESTID = {0}REQUESTID";
    }
}
