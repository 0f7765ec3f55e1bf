/*
 * Builds the SQL text that lists log documents, in an Oracle and a SQL Server form, either for the
 * general listing or for a narrower corrections subset that can also be counted. Each query's
 * innermost level reads TBLOGDOCUMENT joined to TBNDDJOB and derives per-document columns through
 * correlated subqueries on TBLOGDOCUMENTSTATUS, TBPROCESS and TBEVENT. Outer levels number the
 * rows with ROW_NUMBER over the caller's ordering and keep one page. Caller fragments for joins,
 * filters and ordering are pasted in verbatim, so they must already be valid SQL for the target
 * dialect. The paged text still holds literal {0}CURRENTPAGE and {0}PAGESIZE tokens, which must be
 * replaced before it can run.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using System;
using System.Linq;
using JalvaTec.Util;
using System.Data.SqlClient;
using System.Diagnostics.Contracts;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe base com implementações dos principais handlers da DAO referente ao Log dos documentos.
    /// As implementações que são especificas para cada caso estão na classe base que extende essa.
    /// </summary>
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
    {
        /// <summary>
        /// Returns the Oracle paged listing query. Left is placed right after the JOIN on TBNDDJOB,
        /// so it may hold extra join clauses or be empty. Where is appended after WHERE (1 = 1), so
        /// each condition it adds must start with AND. Orderby feeds ROW_NUMBER in the middle
        /// level, whose FROM is the unaliased inner query, so it must name that query's output
        /// columns.
        /// </summary>
        private string MountSqlForConnectorOracle(string orderby, string where, string left)
        {
            // Keeps the numbered rows strictly between (page - 1) * size and (page - 1) * size +
            // size + 1. For example, page 2 of size 10 keeps LINHA 11 to 20, and page 1 keeps 1 to
            // size. The row number is called LINHA here because ROWNUM is Oracle's pseudocolumn,
            // which the ROWNUM = 1 subqueries below rely on.
            var paginationsql = @" WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) " +
                                @"AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            
            // The KIND subquery ranks every status row of the document with a CASE that takes its
            // first matching WHEN. FIRST_VALUE with DISTINCT then reduces them to the
            // lowest-ranked kind, or NULL when the document has no status rows. Because of the
            // catch-all branches ranked 12 and 20, a document with DOCUMENTSTATUS 1 holding kinds
            // 0 and 2 ranks them 8 and 12, so KIND is 0. Most kinds listed after those branches
            // only reach their own rank when DOCUMENTSTATUS is neither 0 nor 1. COLDED and PRINTED
            // return the document's own LOGDOCID when a matching status row exists, and NULL
            // otherwise. LASTEVENTSTATUS and LASTMANIFESTATION come from the event with the
            // highest EVENTID.
            var sql =  @"SELECT *
                                    FROM
                                    (
                                        SELECT
                                            ROW_NUMBER() OVER (ORDER BY {2}) AS LINHA,
                                            LOGDOCID,
                                            SERIE,
                                            DOCUMENTSTATUS,
                                            DOCUMENTNUMBER,
                                            ACCESSKEY,                                            
                                            JOBID,
                                            DEST,
                                            KIND,
                                            COLDED,
                                            LASTREJECTION,
                                            REJECTIONKIND,
                                            LASTEVENTSTATUS,
                                            PRINTED,
                                            DPECEPEC,
                                            LASTMANIFESTATION,
                                            LASTINTERACTION,
                                            EMISSIONDATE,
                                            CORRECTIONSTATUS,
                                            TOTALVALUE,
                                            TOTALVALUEDFE,
                                            XPED,
                                            DESTNAME,
                                            ERPCONTROL,
                                            CNPJEMITSTR
                                        FROM
                                        (
                                            SELECT
                                                DOC.LOGDOCID,
                                                DOC.SERIE,
                                                DOC.DOCUMENTSTATUS,
                                                DOC.DOCUMENTNUMBER,
                                                DOC.ACCESSKEY,                                                
                                                DOC.JOBID,
                                                DOC.DEST,
                                                DOC.LASTREJECTION,
                                                REJECTIONKIND,
                                                DOC.CORRECTIONSTATUS,
                                                DOC.TOTALVALUE,
                                                DOC.TOTALVALUEDFE,
                                                DOC.XPED,
                                                DOC.DESTNAME,
                                                DOC.ERPCONTROL,
                                                DOC.CNPJEMITSTR,

                                                (
                                                    SELECT DISTINCT
                                                        FIRST_VALUE(KIND) OVER (ORDER BY (  (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 138 then 22  when KIND = 2 then 23  when KIND = 26 then 24  when KIND = 9 then 25 when KIND = 40 then 26  when KIND = 23 then 27  when KIND = 8 then 28  when KIND = 74 then 29  when KIND = 71 then 99  else 100 end)  ))
                                                    FROM TBLOGDOCUMENTSTATUS
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                ) KIND,

                                                (
                                                    SELECT COUNT(LOGDOCSTATUSID)
                                                    FROM TBLOGDOCUMENTSTATUS LS
                                                    INNER JOIN TBPROCESS P
                                                        ON LS.PROCESSID = P.PROCESSID
                                                    WHERE LS.LOGDOCID = DOC.LOGDOCID
                                                      AND P.KIND = 6
                                                ) AS HAVENULLIFY,

                                                (
                                                    SELECT LOGDOCID
                                                    FROM TBLOGDOCUMENTSTATUS
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                      AND KIND = 6
                                                      AND ROWNUM = 1
                                                ) COLDED,

                                                (
                                                    SELECT DISTINCT
                                                        FIRST_VALUE(CSTAT) OVER (ORDER BY EVENTID DESC)
                                                    FROM TBEVENT
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                ) LASTEVENTSTATUS,

                                                (
                                                    SELECT DISTINCT
                                                        FIRST_VALUE(CSTAT) OVER (ORDER BY DATESTATUS DESC)
                                                    FROM TBLOGDOCUMENTSTATUS
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                      AND KIND = 148
                                                ) LASTINTEGRATIONSTATUS,

                                                (
                                                    SELECT DISTINCT
                                                        FIRST_VALUE(DATESTATUS) OVER (ORDER BY DATESTATUS DESC)
                                                    FROM TBLOGDOCUMENTSTATUS
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                      AND KIND = 148
                                                ) LASTINTEGRATIONSTATUS,

                                                (
                                                    SELECT LOGDOCID
                                                    FROM TBLOGDOCUMENTSTATUS
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                      AND KIND IN (4, 5, 19, 29, 30, 78, 97, 101)
                                                      AND ROWNUM = 1
                                                ) PRINTED,

                                                (
                                                    SELECT DISTINCT
                                                        FIRST_VALUE(KIND) OVER
                                                        (
                                                            ORDER BY
                                                                (
                                                                    CASE
                                                                        WHEN KIND = 27 THEN 1
                                                                        WHEN KIND = 31 THEN 2
                                                                        WHEN KIND = 28 THEN 3
                                                                        WHEN KIND = 24 THEN 4
                                                                        WHEN KIND = 94 THEN 5
                                                                        WHEN KIND = 96 THEN 6
                                                                        WHEN KIND = 95 THEN 7
                                                                        WHEN KIND = 98 THEN 8
                                                                        ELSE 100
                                                                    END
                                                                )
                                                        )
                                                    FROM TBLOGDOCUMENTSTATUS
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                ) DPECEPEC,

                                                (
                                                    SELECT DISTINCT
                                                        FIRST_VALUE(TPEVENTO) OVER (ORDER BY EVENTID DESC)
                                                    FROM TBEVENT
                                                    WHERE LOGDOCID = DOC.LOGDOCID
                                                      AND CSTAT IN (135, 136)
                                                      AND TPEVENTO IN (2, 3, 4, 5)
                                                ) LASTMANIFESTATION,

                                                DOC.LASTINTERACTION,
                                                DOC.EMISSIONDATE

                                            FROM TBLOGDOCUMENT DOC
                                            JOIN TBNDDJOB JOB
                                                ON JOB.ID = DOC.JOBID

                                            {0}

                                            WHERE (1 = 1)
                                            {1}
                                        )
                                    )
                                    {3}";

            // Placeholder order here is left, where, orderby, pagination, which differs from the
            // SQL Server builder. String.Format does not reparse its arguments, so the {0} tokens
            // inside paginationsql reach the result unchanged, as do any braces in the caller's
            // fragments.
            return string.Format(sql, left, where, orderby, paginationsql);
        }

        /// <summary>
        /// Returns the Oracle corrections query. With countQuery set it returns only a COUNT(*)
        /// over the filtered rows, with no paging or ordering. Otherwise it returns one numbered
        /// page of those rows. Unlike the listing builder, this text is assembled by concatenation,
        /// so its only format-style tokens are the {0} page markers.
        /// </summary>
        private string MountSqlCorrectionsForConnectorOracle(string orderby, string where, string left, bool countQuery)
        {
            // The paging rule is the same as in the listing builder: page 3 of size 20 keeps LINHA
            // 41 to 60.
            var paginationsql = @" WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) " +
                                @"AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";

            // This ranking CASE is identical to the one inlined in the listing queries. It is
            // reused twice below, once to compute KIND and once inside kindFilter, so both places
            // pick the same kind for a document.
            var LasqEventStatusVariablesNfce = "(  (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 138 then 22  when KIND = 2 then 23  when KIND = 26 then 24  when KIND = 9 then 25 when KIND = 40 then 26  when KIND = 23 then 27  when KIND = 8 then 28  when KIND = 74 then 29  when KIND = 71 then 99  else 100 end)  )";

            // The outer SELECT list and the inner subqueries are trimmed by the same countQuery
            // tests. If a column is added to one, it must be added to the other, or the outer list
            // would name a column the inner query lacks. In count mode only the columns the row
            // filter reads, plus the plain document columns, remain. Here LASTEVENTSTATUS is
            // limited to events with TPEVENTO 1 and LASTEVENTSTATUSCCE to TPEVENTO 0. PRINTED also
            // accepts status kind 233, which the listing queries do not. HAVENFESEND and
            // HAVENFECCE count TBPROCESS rows of kinds 2 and 111 for the document.
            var sql =  @"Select LOGDOCID, SERIE, DOCUMENTSTATUS, DOCUMENTNUMBER, ACCESSKEY, JOBID, DEST, KIND, HAVENULLIFY, HAVENFESEND, HAVENFECCE, LASTREJECTION, REJECTIONKIND, LASTEVENTSTATUS, LASTEVENTSTATUSCCE, LASTINTERACTION, EMISSIONDATE, CORRECTIONSTATUS, TOTALVALUE, TOTALVALUEDFE, XPED, DESTNAME, ERPCONTROL, CNPJEMITSTR
                                " + (countQuery ? String.Empty : ", COLDED, LASTMANIFESTATION, PRINTED, DPECEPEC") + @"
                                  From( select DOC.LOGDOCID, DOC.SERIE, DOC.DOCUMENTSTATUS, DOC.DOCUMENTNUMBER,DOC.ACCESSKEY, DOC.JOBID, DOC.DEST, DOC.LASTREJECTION, REJECTIONKIND, DOC.CORRECTIONSTATUS, DOC.TOTALVALUE, DOC.TOTALVALUEDFE, DOC.XPED, DOC.DESTNAME, DOC.ERPCONTROL, DOC.CNPJEMITSTR,
                                    (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY " + LasqEventStatusVariablesNfce + @") FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) KIND,
                                    (SELECT COUNT(LOGDOCSTATUSID) FROM TBLOGDOCUMENTSTATUS LS INNER JOIN TBPROCESS P ON LS.PROCESSID = P.PROCESSID WHERE LS.LOGDOCID = DOc.LOGDOCID AND P.KIND = 6) as HAVENULLIFY,
                                    (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 2) as HAVENFESEND,
                                    (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 111) AS HAVENFECCE,
                                    " + (countQuery ? String.Empty : "(select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 6 and rownum = 1) COLDED,") + @"
                                    (select DISTINCT First_Value(CSTAT) OVER (ORDER BY EVENTID DESC) from TBEVENT where TPEVENTO = 1 AND LOGDOCID = DOC.LOGDOCID) LASTEVENTSTATUS,
                                    (select DISTINCT First_Value(CSTAT) OVER (ORDER BY EVENTID DESC) from TBEVENT where TPEVENTO = 0 AND LOGDOCID = DOC.LOGDOCID) LASTEVENTSTATUSCCE,
                                    " + (countQuery ? String.Empty : "(select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) and rownum = 1) PRINTED,") + @" 
                                    " + (countQuery ? String.Empty : "(SELECT DISTINCT First_Value(KIND) OVER (ORDER BY (case when KIND = 27 then 1 when KIND = 31 then 2 when KIND = 28 then 3 when KIND = 24 then 4 " +
                                        "when KIND = 94 then 5 when KIND = 96 then 6 when KIND = 95 then 7 when KIND = 98 then 8 else 100 end)) " +
                                        "FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) DPECEPEC,") + @"  
                                    " + (countQuery ? String.Empty : "(select DISTINCT First_Value(TPEVENTO) OVER (ORDER BY EVENTID DESC) from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in (2, 3, 4, 5)) LASTMANIFESTATION,") + @" 
                                    DOC.LASTINTERACTION, DOC.EMISSIONDATE
                                FROM TBLOGDOCUMENT DOC
                                JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID " + left + " WHERE (1 = 1) " + where + ")";

            // Recomputes the ranked kind for the outer alias DOC, using its LOGDOCID and
            // DOCUMENTSTATUS columns, and tests it against a fixed set. The text has no leading
            // AND, so it is joined to the filter by the AND written there.
            var kindFilter = " (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY " + LasqEventStatusVariablesNfce + ") FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) in (0, 2, 71, 9, 108)";

            // AND binds tighter than OR, so the first term is KIND IN (...) AND kindFilter, and
            // each OR term on its own also admits a row. Comparisons against NULL are unknown, so
            // a document with no TPEVENTO 1 event (NULL LASTEVENTSTATUS) never passes the terms
            // that test LASTEVENTSTATUS <> 0 or NOT IN. The terms with KIND = 0 admit, for
            // example, a document whose latest TPEVENTO 0 event has CSTAT 100, since 100 is not
            // 135 or 136.
            var filter = "(" + sql + ") DOC WHERE KIND IN (2, 71, 108, 9) AND " + kindFilter +
                         " OR (HAVENULLIFY > 0 AND KIND <> 0)" +
                         " OR (KIND = 2 AND LASTEVENTSTATUS <> 0 AND HAVENFESEND <> 1 )" +
                         " OR (HAVENFECCE > 0 AND KIND <> 0 AND LASTEVENTSTATUSCCE NOT IN (135, 136) AND LASTEVENTSTATUS NOT IN (135,136))" +
                         " OR (KIND = 0 AND LASTEVENTSTATUS <> 0)" +
                         " OR (KIND = 0 AND LASTEVENTSTATUSCCE Not in (135,136))";

            // The count branch ignores orderby and carries no page tokens. The page branch numbers
            // the filtered rows after stripping every "DOC." substring from orderby, so the
            // ordering names the derived columns unqualified.
            if (countQuery) //Count query needs less subqueries so it runs in less time
                return "SELECT COUNT(*) FROM " + filter;
            else
                return @"SELECT * FROM (SELECT row_number() over (order by " + orderby.Replace("DOC.","") + ") as LINHA, DOC.* FROM " + filter + ") " + paginationsql;
        }

        /// <summary>
        /// Returns the SQL Server paged listing query. Orderby sits inside the innermost SELECT,
        /// where the DOC and JOB aliases are in scope. LastFilter becomes the final ORDER BY of the
        /// page rather than a WHERE condition. Left and where follow the same rules as in the
        /// Oracle builder: left holds extra join clauses and where holds conditions starting with
        /// AND.
        /// </summary>
        private string MountSqlForConnectorSqlServer(string orderby, string where, string lastFilter, string left)
        {
            // ROWNUM is an ordinary column alias in SQL Server, so the row number can use that
            // name. The range works as in Oracle: page 1 of size 50 keeps rows 1 to 50.
            var paginationsql = @" WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) " +
                                @"AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";

            // SELECT TOP 1 with ORDER BY takes the place of Oracle's DISTINCT FIRST_VALUE. KIND is
            // the status kind with the lowest CASE rank, and LASTEVENTSTATUS is the CSTAT of the
            // highest EVENTID. COLDED and PRINTED use TOP 1 without ordering, since only the
            // presence of a matching row matters. The derived table must be aliased (TABLERESULT)
            // because SQL Server requires a name for a subquery in FROM. Page numbering happens at
            // the same level as the joins, so rows are numbered after where and left are applied.
            var sql =  @"SELECT *
                                    FROM
                                    (
                                        SELECT
                                            ROW_NUMBER() OVER (ORDER BY {0}) AS ROWNUM,

                                            DOC.LOGDOCID,
                                            DOC.SERIE,
                                            DOC.DOCUMENTSTATUS,
                                            DOC.DOCUMENTNUMBER,
                                            DOC.ACCESSKEY,                                            
                                            DOC.JOBID,
                                            DOC.DEST,
                                            DOC.LASTREJECTION,
                                            REJECTIONKIND,
                                            DOC.EMISSIONDATE,
                                            DOC.CORRECTIONSTATUS,
                                            DOC.TOTALVALUE,
                                            DOC.TOTALVALUEDFE,
                                            DOC.XPED,
                                            DOC.DESTNAME,
                                            DOC.ERPCONTROL,
                                            DOC.CNPJEMITSTR,

                                            (
                                                SELECT TOP 1 (KIND)
                                                FROM TBLOGDOCUMENTSTATUS
                                                WHERE LOGDOCID = DOC.LOGDOCID
                                                ORDER BY (  (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 138 then 22  when KIND = 2 then 23  when KIND = 26 then 24  when KIND = 9 then 25 when KIND = 40 then 26  when KIND = 23 then 27  when KIND = 8 then 28  when KIND = 74 then 29  when KIND = 71 then 99  else 100 end)  )
                                            ) KIND,

                                            (
                                                SELECT TOP 1 LOGDOCID
                                                FROM TBLOGDOCUMENTSTATUS
                                                WHERE LOGDOCID = DOC.LOGDOCID
                                                  AND KIND = 6
                                            ) COLDED,

                                            (
                                                SELECT TOP 1 CSTAT
                                                FROM TBEVENT
                                                WHERE LOGDOCID = DOC.LOGDOCID
                                                ORDER BY EVENTID DESC
                                            ) LASTEVENTSTATUS,

                                            (
                                                SELECT TOP 1 LOGDOCID
                                                FROM TBLOGDOCUMENTSTATUS
                                                WHERE LOGDOCID = DOC.LOGDOCID
                                                  AND KIND IN (4, 5, 19, 29, 30, 78, 97, 101)
                                            ) PRINTED,

                                            (
                                                SELECT TOP 1 KIND
                                                FROM TBLOGDOCUMENTSTATUS
                                                WHERE LOGDOCID = DOC.LOGDOCID
                                                ORDER BY
                                                    (
                                                        CASE
                                                            WHEN KIND = 27 THEN 1
                                                            WHEN KIND = 31 THEN 2
                                                            WHEN KIND = 28 THEN 3
                                                            WHEN KIND = 24 THEN 4
                                                            WHEN KIND = 94 THEN 5
                                                            WHEN KIND = 96 THEN 6
                                                            WHEN KIND = 95 THEN 7
                                                            WHEN KIND = 98 THEN 8
                                                            ELSE 100
                                                        END
                                                    )
                                            ) DPECEPEC,

                                            (
                                                SELECT TOP 1 TPEVENTO
                                                FROM TBEVENT
                                                WHERE LOGDOCID = DOC.LOGDOCID
                                                  AND CSTAT IN (135, 136)
                                                  AND TPEVENTO IN (2, 3, 4, 5)
                                                ORDER BY EVENTID DESC
                                            ) LASTMANIFESTATION,

                                            DOC.LASTINTERACTION

                                        FROM TBLOGDOCUMENT DOC
                                        JOIN TBNDDJOB JOB
                                            ON JOB.ID = DOC.JOBID

                                        {4}

                                        WHERE (1 = 1)
                                        {1}
                                    )
                                    AS TABLERESULT

                                    {2}

                                    ORDER BY {3}";

            // Placeholder order is orderby, where, pagination, lastFilter, left, which does not
            // match the Oracle builder's argument order. As there, the {0} tokens inside
            // paginationsql pass through the format unchanged.
            return string.Format(sql, orderby, where, paginationsql, lastFilter, left);
        }

        /// <summary>
        /// This is the SQL Server counterpart of the Oracle corrections builder, with the same
        /// countQuery switch. In page mode, orderby is used after its "DOC." prefixes are stripped,
        /// and lastFilter is the final ORDER BY of the page.
        /// </summary>
        private string MountSqlCorrectionsForConnectorSqlServer(string orderby, string where, string lastFilter, string left, bool countQuery)
        {
            // Page 2 of size 25 keeps ROWNUM 26 to 50.
            var paginationsql = @" WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) " +
                                @"AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            // The same ranking CASE is used for KIND and for the subset test in sqlcounttQuery, so
            // both choose the same kind for a document.
            var LasqEventStatusVariablesNfce = "(  (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 138 then 22  when KIND = 2 then 23  when KIND = 26 then 24  when KIND = 9 then 25 when KIND = 40 then 26  when KIND = 23 then 27  when KIND = 8 then 28  when KIND = 74 then 29  when KIND = 71 then 99  else 100 end)  )";
            // Only the subqueries for COLDED, PRINTED, DPECEPEC and LASTMANIFESTATION are dropped
            // in count mode, because the row filter reads none of them. Adding one of them to the
            // filter would break the count query. There is no separate outer column list here, so
            // the inner select list alone defines the columns of DOC. The TPEVENTO split for
            // LASTEVENTSTATUS and LASTEVENTSTATUSCCE matches the Oracle builder.
            var sql = "Select DOC.LOGDOCID, DOC.SERIE, DOC.DOCUMENTNUMBER, DOC.DOCUMENTSTATUS, DOC.ACCESSKEY, DOC.JOBID, DOC.DEST, DOC.LASTREJECTION, REJECTIONKIND, DOC.EMISSIONDATE, DOC.CORRECTIONSTATUS, DOC.TOTALVALUE, DOC.TOTALVALUEDFE, DOC.XPED, DOC.DESTNAME, ERPCONTROL, DOC.CNPJEMITSTR," +
                                @" (SELECT TOP 1 (KIND) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY " + LasqEventStatusVariablesNfce + @") KIND," +
								@" (SELECT COUNT(LOGDOCSTATUSID) FROM TBLOGDOCUMENTSTATUS LS INNER JOIN TBPROCESS P ON LS.PROCESSID = P.PROCESSID WHERE LS.LOGDOCID = DOc.LOGDOCID AND P.KIND = 6) as HAVENULLIFY," +
                                @" (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 2) as HAVENFESEND," +
                                @" (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 111) AS HAVENFECCE,"+
                                " " + (countQuery ? String.Empty : "(select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 6) COLDED,") +
                                @" (select top 1 CSTAT from TBEVENT where TPEVENTO = 1 AND LOGDOCID = DOC.LOGDOCID ORDER BY EVENTID DESC) LASTEVENTSTATUS," +
                                @" (select top 1 CSTAT from TBEVENT where TPEVENTO = 0  AND LOGDOCID = DOC.LOGDOCID ORDER BY EVENTID DESC) LASTEVENTSTATUSCCE," +
                                " " + (countQuery ? String.Empty : "(select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233)) PRINTED,") +
                                " " + (countQuery ? String.Empty : "(select top 1 KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID ORDER BY (case " +
                                    "when KIND = 27 then 1 when KIND = 31 then 2 when KIND = 28 then 3 when KIND = 24 then 4 " +
                                    "when KIND = 94 then 5 when KIND = 96 then 6 when KIND = 95 then 7 when KIND = 98 then 8 " +
                                    "else 100 end)) DPECEPEC,") +
								" " + (countQuery ? String.Empty : "(select top 1 TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in (2, 3, 4, 5) ORDER BY EVENTID DESC) LASTMANIFESTATION,") +
                                @" DOC.LASTINTERACTION" +
                               @" FROM TBLOGDOCUMENT DOC JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID " + left +
                               " WHERE (1 = 1) " + where;
            // This fragment starts mid-expression. The filter opens a parenthesis before it, and
            // the ")" just before "in" closes that parenthesis, so a scalar TOP 1 subquery is
            // compared with the kind set. The CASE text itself contributes balanced parentheses.
            var sqlcounttQuery = "SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY " + LasqEventStatusVariablesNfce + ") in (0, 71, 2, 9, 108)";
                                
            // As in the Oracle builder, AND binds tighter than OR, so only the first term carries
            // KIND IN (...). The other OR terms admit rows independently, in a different order but
            // with the same logic. NULL event statuses make the LASTEVENTSTATUS and
            // LASTEVENTSTATUSCCE tests unknown, which excludes those rows from the terms that test
            // them.
            var filter = "(" + sql + ") DOC" +
						" WHERE KIND IN (2, 71, 108, 9) AND (" + sqlcounttQuery + 
                       @" OR (HAVENULLIFY > 0 AND KIND <> 0)" + 
                       @" OR (HAVENFECCE > 0 AND KIND <> 0 AND LASTEVENTSTATUSCCE NOT IN (135, 136) AND LASTEVENTSTATUS NOT IN (135,136))" +
                       @" OR (KIND = 2 AND LASTEVENTSTATUS <> 0 AND HAVENFESEND <> 1 )" +
                       @" OR (KIND = 0 AND LASTEVENTSTATUS <> 0)" +
                       @" OR (KIND = 0 AND LASTEVENTSTATUSCCE Not in (135,136))";

            // In page mode, the filtered rows are numbered, wrapped as TABLERESULT, cut to one
            // page by the ROWNUM range, and sorted by lastFilter. The count form returns a single
            // COUNT(*) and carries no page tokens.
            return countQuery ? 
                "SELECT COUNT(*) FROM " + filter
                :
                "SELECT * FROM(" +
                       "SELECT ROW_NUMBER() OVER (" +
                           " ORDER BY " + orderby.Replace("DOC.","") + ") AS ROWNUM, * FROM " + filter +
                           ") AS TABLERESULT " + paginationsql + " ORDER BY " + lastFilter;
        }

    }
}
