/*
 * Builds the SQL text that seeds the CTE connection tables, and returns it without running any of
 * it. For each of 27 place names, in a Produção form and a Homologação form, one statement inserts
 * a named TBCONNECTION row. The next statement inserts the matching TBCTECONNECTION row: eight
 * endpoint URLs, eight '3.00' version values, an AMBIENTTYPE and a UF number. Each detail insert
 * finds its parent through SELECT MAX(ID) FROM TBCONNECTION, so the caller must run the list
 * strictly in order, with nothing else inserting into TBCONNECTION in between. Utility.Provider
 * picks one of two branches, and each branch adds 54 such pairs, 108 statements in all. Every row
 * named Produção gets AMBIENTTYPE 1 and every row named Homologação gets 2.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.CreateConnections
{
    /// <summary>
    /// Static class with no fields. Its one method builds a new list on every call, so a caller can
    /// edit or reorder the returned list without affecting later calls.
    /// </summary>
    public static class CTeCommands
    {
        /// <summary>
        /// Returns 108 SQL strings, never null and never empty, after reading Utility.Provider
        /// once. Strings alternate strictly: every even index (0, 2, 4 ... 106) is a TBCONNECTION
        /// name insert, and the odd index after it is the TBCTECONNECTION insert that depends on
        /// it. Nothing here checks for rows already present, so a second run adds every name again,
        /// subject to whatever constraints the database itself has.
        /// </summary>
        public static List<string> GetCommands()
        {
            // Holds the statements in execution order. List<T> keeps insertion order, and the
            // MAX(ID) pairing depends on that order.
            var returns = new List<string>();

            // A Provider value of exactly 2 selects this branch; any other value, including 0 or a
            // negative number, goes to the else branch. Both branches add the same names in the
            // same order with the same UF and AMBIENTTYPE per name. An endpoint edit made in one
            // branch has to be repeated in the other to keep the two Provider cases in step.
            if (Utility.Provider == 2)
            {
                // Only NAME is supplied, so the ID of the new TBCONNECTION row is assigned by the
                // database. The statement after this one reads that ID back with MAX(ID), which
                // finds this row only while it holds the highest ID in the table. The word
                // Produção in the name corresponds to AMBIENTTYPE 1 in the paired row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Produção 3.00')");
                // INSERT ... SELECT with the aggregate MAX(ID) and no GROUP BY yields exactly one
                // row, so exactly one TBCTECONNECTION row is added, carrying the newest
                // TBCONNECTION ID. Values map by position onto the 19 listed columns: ID, eight
                // URLs, eight versions, AMBIENTTYPE 1, UF 12. Acre's URLs form the shared
                // production layout reused by most rows: six services on one host, CTECANCELING on
                // another, and CTERECEIPTLETTER on the event endpoint of the host used by the São
                // Paulo row.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        12
                        FROM TBCONNECTION");

                // Second parent row. The Acre pair has already run, so the MAX(ID) on the next
                // line now moves past Acre's row to this one. Running this line without the next
                // one would leave a named row with no endpoint row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Produção 3.00')");
                // The version columns come in a different order from the URL columns:
                // CABVERSIONNULLIFY comes before CABVERSIONREGRESS, while CTEREGRESS is the second
                // URL. All eight versions are '3.00', so the order has no effect today. Giving one
                // service its own version means matching select values 10 to 17 against the
                // CABVERSION list, not the URL list. Alagoas uses the shared production layout
                // with UF 27.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        27
                        FROM TBCONNECTION");

                // This text differs from the later Amazonas Homologação name only in the
                // environment word. Within the table the two are separate rows with separate IDs.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Produção 3.00')");
                // Amazonas, UF 13, shared production layout, AMBIENTTYPE 1. The URLs are
                // single-quoted SQL literals inside a verbatim C# string, so any value containing
                // an apostrophe would need a doubled quote to keep the statement valid SQL.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        13
                        FROM TBCONNECTION");

                // Amapá takes a different endpoint layout from the rows around it, but its
                // name-then-detail pairing works exactly like the others.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Produção 3.00')");
                // Amapá, UF 16: the seven service columns point to the host used by the São Paulo
                // row, and CTERECEIPTLETTER instead points to the shared layout's event endpoint.
                // Path casing mixes 'cte' and 'Cte' and differs from the São Paulo row in four
                // columns. The event URL also writes its path segment in lower case, unlike the
                // other six on that host. All strings are stored exactly as written.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        16
                        FROM TBCONNECTION");

                // The order of pairs fixes the order in which IDs are handed out. Moving a pair
                // elsewhere changes which ID the name receives, but not which endpoints it links
                // to, as long as the two statements stay adjacent.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Produção 3.00')");
                // Bahia, UF 29, AMBIENTTYPE 1; the same eight URLs as the Acre production row.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        29
                        FROM TBCONNECTION");

                // The name contains an accented character. This code passes the text exactly as
                // written in the C# literal and sets no encoding of its own.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Produção 3.00')");
                // Ceará, UF 23, shared production layout. FROM TBCONNECTION makes each detail
                // insert take the maximum over the whole parent table, so one run does 54 such
                // reads.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        23
                        FROM TBCONNECTION");

                // Names follow the pattern 'SEFAZ <place> <environment> 3.00'. The trailing '3.00'
                // matches the eight version values in the paired row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Produção 3.00')");
                // Distrito Federal, UF 53, the highest UF value in the list, shared production
                // layout. UF and AMBIENTTYPE are written as bare numbers, so they are inserted as
                // numeric literals, unlike the quoted version strings.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        53
                        FROM TBCONNECTION");

                // Parent row for Espírito Santo, inserted immediately before its endpoint row like
                // every other name.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Produção 3.00')");
                // Espírito Santo, UF 32, AMBIENTTYPE 1, shared production layout. Only UF and the
                // linked ID set this row apart from the other shared-layout rows.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        32
                        FROM TBCONNECTION");

                // Goiás parent row. Like every name insert, it sets no columns except NAME.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Produção 3.00')");
                // Goiás, UF 52, shared production layout with the São Paulo event endpoint in
                // CTERECEIPTLETTER.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        52
                        FROM TBCONNECTION");

                // Maranhão parent row; its ID becomes the MAX(ID) read by the next statement.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Produção 3.00')");
                // Maranhão, UF 21, shared production layout, all versions '3.00'.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        21
                        FROM TBCONNECTION");

                // Mato Grosso is the first production place with its own state host. The pairing
                // works the same way as for the rows before it.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Produção 3.00')");
                // Mato Grosso, UF 51: six service URLs on the state's own host with extensionless
                // paths. The event URL sits on a separate 'ctews2' path and ends in a ?wsdl query,
                // which is stored as part of the value. CTERECEIPTLETTER points to the shared
                // layout's event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteRecepcao',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteRetRecepcao',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteCancelamento',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteConsulta',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteInutilizacao',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteStatusServico',
                        'https://cte.sefaz.mt.gov.br/ctews2/services/CteRecepcaoEvento?wsdl',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        51
                        FROM TBCONNECTION");

                // This name starts with the same words as the Mato Grosso name, so a prefix or
                // LIKE lookup on 'Mato Grosso' would match both rows.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Produção 3.00')");
                // Mato Grosso do Sul, UF 50: all seven services on the state's own host with
                // extensionless paths, and CTERECEIPTLETTER on the shared layout's event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://producao.cte.ms.gov.br/ws/CteRecepcao',
                        'https://producao.cte.ms.gov.br/ws/CteRetRecepcao',
                        'https://producao.cte.ms.gov.br/ws/CteCancelamento',
                        'https://producao.cte.ms.gov.br/ws/CteConsulta',
                        'https://producao.cte.ms.gov.br/ws/CteInutilizacao',
                        'https://producao.cte.ms.gov.br/ws/CteStatusServico',
                        'https://producao.cte.ms.gov.br/ws/CteRecepcaoEvento',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        50
                        FROM TBCONNECTION");

                // Minas Gerais parent row, linked by the MAX(ID) on the next line.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Produção 3.00')");
                // Minas Gerais, UF 31: seven services on the state's own host. The event path is
                // 'RecepcaoEvento', without the 'Cte' prefix the other six carry. CTERECEIPTLETTER
                // takes the São Paulo row's event endpoint, as in the shared layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.fazenda.mg.gov.br/cte/services/CteRecepcao',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteRetRecepcao',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteCancelamento',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteConsulta',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteInutilizacao',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteStatusServico',
                        'https://cte.fazenda.mg.gov.br/cte/services/RecepcaoEvento',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        31
                        FROM TBCONNECTION");

                // Pará parent row. The accented name is passed unchanged inside the SQL literal.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Produção 3.00')");
                // Pará, UF 15, shared production layout, AMBIENTTYPE 1.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        15
                        FROM TBCONNECTION");

                // 'Paraíba' and the later 'Paraná' differ only in their middle letters and accent.
                // They are separate parents, with UF 25 and 41 in their detail rows.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Produção 3.00')");
                // Paraíba, UF 25, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        25
                        FROM TBCONNECTION");

                // Pernambuco parent row. Its endpoint row repeats the Amapá layout rather than the
                // shared one.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Produção 3.00')");
                // Pernambuco, UF 26: the same eight strings as the Amapá production row, with
                // seven services on the São Paulo row's host and CTERECEIPTLETTER on the shared
                // event endpoint. Only the linked ID and UF differ from Amapá.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        26
                        FROM TBCONNECTION");

                // Piauí parent row. Its detail row has one column that departs from the shared
                // layout.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Produção 3.00')");
                // Piauí, UF 22: shared production layout for the seven services. CTERECEIPTLETTER,
                // however, holds the same string as CTEEVENT, the shared layout's event endpoint,
                // whereas the other shared-layout rows put the São Paulo row's event endpoint
                // there. Code reading CTERECEIPTLETTER for this row gets the same URL as CTEEVENT.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        22
                        FROM TBCONNECTION");

                // In production, Paraná follows Pernambuco and Piauí. The Homologação group puts
                // Paraná first among these three, which only changes the IDs assigned.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Produção 3.00')");
                // Paraná, UF 41: seven services on the state's own host, each URL ending in ?wsdl,
                // so the stored values carry that query. CTERECEIPTLETTER uses the São Paulo row's
                // event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.fazenda.pr.gov.br/cte/CteRecepcao?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteRetRecepcao?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteCancelamento?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteConsulta?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteInutilizacao?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteStatusServico?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteRecepcaoEvento?wsdl',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        41
                        FROM TBCONNECTION");

                // Rio de Janeiro parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Produção 3.00')");
                // Rio de Janeiro, UF 33, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        33
                        FROM TBCONNECTION");

                // Rio Grande do Norte parent row. Its name shares the words 'Rio Grande do' with
                // the Rio Grande do Sul row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Produção 3.00')");
                // Rio Grande do Norte, UF 24, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        24
                        FROM TBCONNECTION");

                // Roraima parent row. In production it comes before Rio Grande do Sul and
                // Rondônia; in Homologação it comes after them.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Produção 3.00')");
                // Roraima, UF 14: the third row with the Amapá layout, and string for string the
                // same as the Amapá and Pernambuco production rows.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        14
                        FROM TBCONNECTION");

                // Rio Grande do Sul parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Produção 3.00')");
                // Rio Grande do Sul, UF 43, shared production layout, AMBIENTTYPE 1.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        43
                        FROM TBCONNECTION");

                // Rondônia parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Produção 3.00')");
                // Rondônia, UF 11, the lowest UF value in the list, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        11
                        FROM TBCONNECTION");

                // Santa Catarina parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Produção 3.00')");
                // Santa Catarina, UF 42, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        42
                        FROM TBCONNECTION");

                // São Paulo parent row. Its endpoint row defines the host that the Amapá,
                // Pernambuco and Roraima rows also point to.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Produção 3.00')");
                // São Paulo, UF 35: seven services on the state's own host, each path starting
                // with lower-case 'cte'; CTERECEIPTLETTER points to the shared layout's event
                // endpoint. The Amapá, Pernambuco and Roraima rows write 'Cte' in four of these
                // columns, so their strings are not copies of these.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        35
                        FROM TBCONNECTION");

                // Sergipe parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Produção 3.00')");
                // Sergipe, UF 28, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        28
                        FROM TBCONNECTION");

                // Last production name in this branch. After this pair, 27 production pairs (54
                // statements, indices 0 to 53) are in the list.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Produção 3.00')");
                // Tocantins, UF 17, shared production layout. The next statement starts the
                // Homologação group at list index 54.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        17
                        FROM TBCONNECTION");

                // First Homologação name. This group begins with Alagoas and then Acre, the
                // reverse of the production order, which affects only the IDs these two receive.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Homologação 3.00')");
                // Alagoas Homologação, UF 27, AMBIENTTYPE 2: the same paths as the shared layout
                // on hostnames marked homologacao. CTECANCELING has its own host and
                // CTERECEIPTLETTER uses the São Paulo row's homologacao host. Nothing here checks
                // that a Homologação name is paired with AMBIENTTYPE 2 and homologacao hosts.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        27
                        FROM TBCONNECTION");

                // Acre Homologação parent row, list index 56.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Homologação 3.00')");
                // Acre Homologação, UF 12, AMBIENTTYPE 2, shared homologacao layout. Apart from
                // the hostnames and the ambient value, it matches the Acre production row.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        12
                        FROM TBCONNECTION");

                // Amazonas Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Homologação 3.00')");
                // Amazonas Homologação, UF 13, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        13
                        FROM TBCONNECTION");

                // Amapá Homologação parent row. Like its production counterpart, its detail row
                // uses the São Paulo row's host.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Homologação 3.00')");
                // Amapá Homologação, UF 16: seven services on the São Paulo homologacao host, with
                // 'Cte' capitalised in six paths, which is not the casing of the Amapá production
                // row. CTERECEIPTLETTER points to the shared homologacao event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        16
                        FROM TBCONNECTION");

                // Bahia Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Homologação 3.00')");
                // Bahia Homologação, UF 29, AMBIENTTYPE 2, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        29
                        FROM TBCONNECTION");

                // Ceará Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Homologação 3.00')");
                // Ceará Homologação, UF 23, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        23
                        FROM TBCONNECTION");

                // Distrito Federal Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Homologação 3.00')");
                // Distrito Federal Homologação, UF 53, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        53
                        FROM TBCONNECTION");

                // Espírito Santo Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Homologação 3.00')");
                // Espírito Santo Homologação, UF 32, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        32
                        FROM TBCONNECTION");

                // Goiás Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Homologação 3.00')");
                // Goiás Homologação, UF 52, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        52
                        FROM TBCONNECTION");

                // Maranhão Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Homologação 3.00')");
                // Maranhão Homologação, UF 21, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        21
                        FROM TBCONNECTION");

                // Mato Grosso Homologação parent row, paired with the state's own homologacao
                // host.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Homologação 3.00')");
                // Mato Grosso Homologação, UF 51: six extensionless service paths on the state's
                // homologacao host, and the event on the 'ctews2' path with ?wsdl.
                // CTERECEIPTLETTER uses the shared homologacao event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteRecepcao',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteRetRecepcao',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteCancelamento',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteConsulta',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteInutilizacao',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteStatusServico',
                        'https://homologacao.sefaz.mt.gov.br/ctews2/services/CteRecepcaoEvento?wsdl',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        51
                        FROM TBCONNECTION");

                // Mato Grosso do Sul Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Homologação 3.00')");
                // Mato Grosso do Sul Homologação, UF 50: all seven services on the state's
                // homologacao host; CTERECEIPTLETTER on the shared homologacao event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.cte.ms.gov.br/ws/CteRecepcao',
                        'https://homologacao.cte.ms.gov.br/ws/CteRetRecepcao',
                        'https://homologacao.cte.ms.gov.br/ws/CteCancelamento',
                        'https://homologacao.cte.ms.gov.br/ws/CteConsulta',
                        'https://homologacao.cte.ms.gov.br/ws/CteInutilizacao',
                        'https://homologacao.cte.ms.gov.br/ws/CteStatusServico',
                        'https://homologacao.cte.ms.gov.br/ws/CteRecepcaoEvento',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        50
                        FROM TBCONNECTION");

                // Minas Gerais Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Homologação 3.00')");
                // Minas Gerais Homologação, UF 31: the hostname adds a leading 'h' instead of a
                // homologacao word, and the event path is 'RecepcaoEvento' as in production.
                // CTERECEIPTLETTER uses the São Paulo homologacao event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteRecepcao',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteRetRecepcao',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteCancelamento',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteConsulta',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteInutilizacao',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteStatusServico',
                        'https://hcte.fazenda.mg.gov.br/cte/services/RecepcaoEvento',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        31
                        FROM TBCONNECTION");

                // Pará Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Homologação 3.00')");
                // Pará Homologação, UF 15, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        15
                        FROM TBCONNECTION");

                // Paraíba Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Homologação 3.00')");
                // Paraíba Homologação, UF 25, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        25
                        FROM TBCONNECTION");

                // In this group Paraná comes before Pernambuco and Piauí, which gives it a lower
                // ID than those two here, the opposite of the production group.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Homologação 3.00')");
                // Paraná Homologação, UF 41: seven services on the state's homologacao host, each
                // ending in ?wsdl; CTERECEIPTLETTER uses the São Paulo homologacao event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteRecepcao?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteRetRecepcao?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteCancelamento?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteConsulta?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteInutilizacao?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteStatusServico?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteRecepcaoEvento?wsdl',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        41
                        FROM TBCONNECTION");

                // Pernambuco Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Homologação 3.00')");
                // Pernambuco Homologação, UF 26: unlike its production row, every path here uses
                // lower-case 'cte', and the strings match the São Paulo Homologação row one for
                // one. CTERECEIPTLETTER points to the shared homologacao event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        26
                        FROM TBCONNECTION");

                // Piauí Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Homologação 3.00')");
                // Piauí Homologação, UF 22: here CTERECEIPTLETTER is the São Paulo homologacao
                // event endpoint, as in the other shared-layout rows. The Piauí production row
                // instead repeats CTEEVENT in that column, so the two Piauí rows differ in more
                // than their hostnames.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        22
                        FROM TBCONNECTION");

                // Rio de Janeiro Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Homologação 3.00')");
                // Rio de Janeiro Homologação, UF 33, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        33
                        FROM TBCONNECTION");

                // Rio Grande do Norte Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Homologação 3.00')");
                // Rio Grande do Norte Homologação, UF 24, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        24
                        FROM TBCONNECTION");

                // Homologação order puts Rio Grande do Sul and Rondônia before Roraima, whereas
                // production lists Roraima first.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Homologação 3.00')");
                // Rio Grande do Sul Homologação, UF 43, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        43
                        FROM TBCONNECTION");

                // Rondônia Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Homologação 3.00')");
                // Rondônia Homologação, UF 11, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        11
                        FROM TBCONNECTION");

                // Roraima Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Homologação 3.00')");
                // Roraima Homologação, UF 14: the same strings as the Amapá Homologação row, with
                // six capitalised 'Cte' paths on the São Paulo homologacao host and the shared
                // homologacao event endpoint as receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        14
                        FROM TBCONNECTION");

                // Santa Catarina Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Homologação 3.00')");
                // Santa Catarina Homologação, UF 42, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        42
                        FROM TBCONNECTION");

                // São Paulo Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Homologação 3.00')");
                // São Paulo Homologação, UF 35: seven lower-case 'cte' paths on the state's
                // homologacao host; CTERECEIPTLETTER on the shared homologacao event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        35
                        FROM TBCONNECTION");

                // Sergipe Homologação parent row.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Homologação 3.00')");
                // Sergipe Homologação, UF 28, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        28
                        FROM TBCONNECTION");

                // Last pair of the Provider 2 branch; after it the list holds 108 strings, indices
                // 0 to 107.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Homologação 3.00')");
                // Tocantins Homologação, UF 17, AMBIENTTYPE 2, shared homologacao layout; the
                // final statement of this branch.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        17
                        FROM TBCONNECTION");
            }
            else
            {
                // Starts again from Acre production, so index 0 is once more this name insert and
                // index 1 its endpoint row. Worked example: if the table's highest ID is 40 and
                // new IDs count up by one, Acre production gets ID 41, and each later pair gets
                // the next number.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Produção 3.00')");
                // Acre endpoint row for the non-2 Provider case: UF 12, AMBIENTTYPE 1, the shared
                // production layout. Under the example numbering, MAX(ID) returns 41 here.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        12
                        FROM TBCONNECTION");

                // List index 2. In the example numbering this parent gets ID 42.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Produção 3.00')");
                // Alagoas, UF 27, shared production layout; it links to ID 42 in the example.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        27
                        FROM TBCONNECTION");

                // List index 4; ID 43 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Produção 3.00')");
                // Amazonas, UF 13, shared production layout, AMBIENTTYPE 1.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        13
                        FROM TBCONNECTION");

                // List index 6; ID 44 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Produção 3.00')");
                // Amapá, UF 16: services on the São Paulo row's host with mixed 'cte'/'Cte'
                // casing, and CTERECEIPTLETTER on the shared event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        16
                        FROM TBCONNECTION");

                // List index 8; ID 45 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Produção 3.00')");
                // Bahia, UF 29, shared production layout with the São Paulo event endpoint as
                // receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        29
                        FROM TBCONNECTION");

                // List index 10; ID 46 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Produção 3.00')");
                // Ceará, UF 23, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        23
                        FROM TBCONNECTION");

                // List index 12; ID 47 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Produção 3.00')");
                // Distrito Federal, UF 53, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        53
                        FROM TBCONNECTION");

                // List index 14; ID 48 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Produção 3.00')");
                // Espírito Santo, UF 32, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        32
                        FROM TBCONNECTION");

                // List index 16; ID 49 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Produção 3.00')");
                // Goiás, UF 52, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        52
                        FROM TBCONNECTION");

                // List index 18; ID 50 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Produção 3.00')");
                // Maranhão, UF 21, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        21
                        FROM TBCONNECTION");

                // List index 20; ID 51 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Produção 3.00')");
                // Mato Grosso, UF 51: the state's own host, the event URL on 'ctews2' with ?wsdl,
                // and the receipt letter on the shared event endpoint. In the example, the linked
                // ID is also 51, but that match is coincidence: the two numbers come from
                // unrelated sources.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteRecepcao',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteRetRecepcao',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteCancelamento',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteConsulta',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteInutilizacao',
                        'https://cte.sefaz.mt.gov.br/ctews/services/CteStatusServico',
                        'https://cte.sefaz.mt.gov.br/ctews2/services/CteRecepcaoEvento?wsdl',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        51
                        FROM TBCONNECTION");

                // List index 22; ID 52 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Produção 3.00')");
                // Mato Grosso do Sul, UF 50, the state's own host for all seven services.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://producao.cte.ms.gov.br/ws/CteRecepcao',
                        'https://producao.cte.ms.gov.br/ws/CteRetRecepcao',
                        'https://producao.cte.ms.gov.br/ws/CteCancelamento',
                        'https://producao.cte.ms.gov.br/ws/CteConsulta',
                        'https://producao.cte.ms.gov.br/ws/CteInutilizacao',
                        'https://producao.cte.ms.gov.br/ws/CteStatusServico',
                        'https://producao.cte.ms.gov.br/ws/CteRecepcaoEvento',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        50
                        FROM TBCONNECTION");

                // List index 24; ID 53 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Produção 3.00')");
                // Minas Gerais, UF 31: the state's own host, the event path without a 'Cte'
                // prefix, and the São Paulo event endpoint as receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.fazenda.mg.gov.br/cte/services/CteRecepcao',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteRetRecepcao',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteCancelamento',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteConsulta',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteInutilizacao',
                        'https://cte.fazenda.mg.gov.br/cte/services/CteStatusServico',
                        'https://cte.fazenda.mg.gov.br/cte/services/RecepcaoEvento',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        31
                        FROM TBCONNECTION");

                // List index 26; ID 54 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Produção 3.00')");
                // Pará, UF 15, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        15
                        FROM TBCONNECTION");

                // List index 28; ID 55 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Produção 3.00')");
                // Paraíba, UF 25, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        25
                        FROM TBCONNECTION");

                // List index 30; ID 56 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Produção 3.00')");
                // Pernambuco, UF 26, the Amapá layout with the same strings as that row.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        26
                        FROM TBCONNECTION");

                // List index 32; ID 57 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Produção 3.00')");
                // Piauí, UF 22: shared production services, with CTERECEIPTLETTER holding the same
                // string as CTEEVENT.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        22
                        FROM TBCONNECTION");

                // List index 34; ID 58 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Produção 3.00')");
                // Paraná, UF 41: the state's own host, with ?wsdl on all seven services.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.fazenda.pr.gov.br/cte/CteRecepcao?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteRetRecepcao?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteCancelamento?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteConsulta?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteInutilizacao?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteStatusServico?wsdl',
                        'https://cte.fazenda.pr.gov.br/cte/CteRecepcaoEvento?wsdl',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        41
                        FROM TBCONNECTION");

                // List index 36; ID 59 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Produção 3.00')");
                // Rio de Janeiro, UF 33, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        33
                        FROM TBCONNECTION");

                // List index 38; ID 60 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Produção 3.00')");
                // Rio Grande do Norte, UF 24, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        24
                        FROM TBCONNECTION");

                // List index 40; ID 61 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Produção 3.00')");
                // Roraima, UF 14, the Amapá layout, with strings matching the Amapá and Pernambuco
                // rows.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        14
                        FROM TBCONNECTION");

                // List index 42; ID 62 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Produção 3.00')");
                // Rio Grande do Sul, UF 43, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        43
                        FROM TBCONNECTION");

                // List index 44; ID 63 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Produção 3.00')");
                // Rondônia, UF 11, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        11
                        FROM TBCONNECTION");

                // List index 46; ID 64 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Produção 3.00')");
                // Santa Catarina, UF 42, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        42
                        FROM TBCONNECTION");

                // List index 48; ID 65 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Produção 3.00')");
                // São Paulo, UF 35: the state's own host with lower-case 'cte' paths; the receipt
                // letter on the shared event endpoint.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteRetRecepcao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteCancelamento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteConsulta.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/cteStatusServico.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        35
                        FROM TBCONNECTION");

                // List index 50; ID 66 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Produção 3.00')");
                // Sergipe, UF 28, shared production layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        28
                        FROM TBCONNECTION");

                // List index 52, the last production name of this branch; ID 67 in the example
                // numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Produção 3.00')");
                // Tocantins, UF 17, shared production layout; the production group ends at index
                // 53.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        1,
                        17
                        FROM TBCONNECTION");

                // List index 54 opens the Homologação group with Alagoas, as in the other branch;
                // ID 68 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Homologação 3.00')");
                // Alagoas Homologação, UF 27, AMBIENTTYPE 2, the shared homologacao layout with
                // the São Paulo homologacao event endpoint as receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        27
                        FROM TBCONNECTION");

                // List index 56; ID 69 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Homologação 3.00')");
                // Acre Homologação, UF 12, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        12
                        FROM TBCONNECTION");

                // List index 58; ID 70 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Homologação 3.00')");
                // Amazonas Homologação, UF 13, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        13
                        FROM TBCONNECTION");

                // List index 60; ID 71 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Homologação 3.00')");
                // Amapá Homologação, UF 16: the São Paulo homologacao host with six capitalised
                // 'Cte' paths, and the shared homologacao event endpoint as receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        16
                        FROM TBCONNECTION");

                // List index 62; ID 72 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Homologação 3.00')");
                // Bahia Homologação, UF 29, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        29
                        FROM TBCONNECTION");

                // List index 64; ID 73 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Homologação 3.00')");
                // Ceará Homologação, UF 23, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        23
                        FROM TBCONNECTION");

                // List index 66; ID 74 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Homologação 3.00')");
                // Distrito Federal Homologação, UF 53, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        53
                        FROM TBCONNECTION");

                // List index 68; ID 75 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Homologação 3.00')");
                // Espírito Santo Homologação, UF 32, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        32
                        FROM TBCONNECTION");

                // List index 70; ID 76 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Homologação 3.00')");
                // Goiás Homologação, UF 52, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        52
                        FROM TBCONNECTION");

                // List index 72; ID 77 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Homologação 3.00')");
                // Maranhão Homologação, UF 21, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        21
                        FROM TBCONNECTION");

                // List index 74; ID 78 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Homologação 3.00')");
                // Mato Grosso Homologação, UF 51: the state's homologacao host, the 'ctews2' event
                // with ?wsdl, and the shared homologacao event endpoint as receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteRecepcao',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteRetRecepcao',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteCancelamento',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteConsulta',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteInutilizacao',
                        'https://homologacao.sefaz.mt.gov.br/ctews/services/CteStatusServico',
                        'https://homologacao.sefaz.mt.gov.br/ctews2/services/CteRecepcaoEvento?wsdl',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        51
                        FROM TBCONNECTION");

                // List index 76; ID 79 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Homologação 3.00')");
                // Mato Grosso do Sul Homologação, UF 50, the state's homologacao host for all
                // seven services.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.cte.ms.gov.br/ws/CteRecepcao',
                        'https://homologacao.cte.ms.gov.br/ws/CteRetRecepcao',
                        'https://homologacao.cte.ms.gov.br/ws/CteCancelamento',
                        'https://homologacao.cte.ms.gov.br/ws/CteConsulta',
                        'https://homologacao.cte.ms.gov.br/ws/CteInutilizacao',
                        'https://homologacao.cte.ms.gov.br/ws/CteStatusServico',
                        'https://homologacao.cte.ms.gov.br/ws/CteRecepcaoEvento',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        50
                        FROM TBCONNECTION");

                // List index 78; ID 80 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Homologação 3.00')");
                // Minas Gerais Homologação, UF 31: the 'h'-prefixed host and the 'RecepcaoEvento'
                // event path, with the São Paulo homologacao event endpoint as receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteRecepcao',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteRetRecepcao',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteCancelamento',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteConsulta',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteInutilizacao',
                        'https://hcte.fazenda.mg.gov.br/cte/services/CteStatusServico',
                        'https://hcte.fazenda.mg.gov.br/cte/services/RecepcaoEvento',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        31
                        FROM TBCONNECTION");

                // List index 80; ID 81 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Homologação 3.00')");
                // Pará Homologação, UF 15, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        15
                        FROM TBCONNECTION");

                // List index 82; ID 82 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Homologação 3.00')");
                // Paraíba Homologação, UF 25, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        25
                        FROM TBCONNECTION");

                // List index 84; ID 83 in the example numbering. Paraná precedes Pernambuco and
                // Piauí in this group.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Homologação 3.00')");
                // Paraná Homologação, UF 41: the state's homologacao host, with ?wsdl on every
                // service.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteRecepcao?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteRetRecepcao?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteCancelamento?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteConsulta?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteInutilizacao?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteStatusServico?wsdl',
                        'https://homologacao.cte.fazenda.pr.gov.br/cte/CteRecepcaoEvento?wsdl',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        41
                        FROM TBCONNECTION");

                // List index 86; ID 84 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Homologação 3.00')");
                // Pernambuco Homologação, UF 26: lower-case 'cte' paths matching the São Paulo
                // Homologação row.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        26
                        FROM TBCONNECTION");

                // List index 88; ID 85 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Homologação 3.00')");
                // Piauí Homologação, UF 22: shared homologacao layout, with the São Paulo
                // homologacao event endpoint as receipt letter rather than a copy of CTEEVENT.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        22
                        FROM TBCONNECTION");

                // List index 90; ID 86 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Homologação 3.00')");
                // Rio de Janeiro Homologação, UF 33, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        33
                        FROM TBCONNECTION");

                // List index 92; ID 87 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Homologação 3.00')");
                // Rio Grande do Norte Homologação, UF 24, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        24
                        FROM TBCONNECTION");

                // List index 94; ID 88 in the example numbering. Here Rio Grande do Sul comes
                // ahead of Roraima.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Homologação 3.00')");
                // Rio Grande do Sul Homologação, UF 43, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        43
                        FROM TBCONNECTION");

                // List index 96; ID 89 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Homologação 3.00')");
                // Rondônia Homologação, UF 11, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        11
                        FROM TBCONNECTION");

                // List index 98; ID 90 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Homologação 3.00')");
                // Roraima Homologação, UF 14, with strings matching the Amapá Homologação row.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        14
                        FROM TBCONNECTION");

                // List index 100; ID 91 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Homologação 3.00')");
                // Santa Catarina Homologação, UF 42, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        42
                        FROM TBCONNECTION");

                // List index 102; ID 92 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Homologação 3.00')");
                // São Paulo Homologação, UF 35: the state's homologacao host with lower-case 'cte'
                // paths, and the shared homologacao event endpoint as receipt letter.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteRetRecepcao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteCancelamento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteConsulta.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteInutilizacao.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/cteStatusServico.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteweb/services/cteRecepcaoEvento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        35
                        FROM TBCONNECTION");

                // List index 104; ID 93 in the example numbering.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Homologação 3.00')");
                // Sergipe Homologação, UF 28, shared homologacao layout.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        28
                        FROM TBCONNECTION");

                // List index 106, the last name insert; ID 94 in the example numbering, which is
                // 54 more than the starting maximum of 40.
                returns.Add("INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Homologação 3.00')");
                // Tocantins Homologação, UF 17, shared homologacao layout; index 107 is the last
                // string in the list.
                returns.Add(@"INSERT INTO TBCTECONNECTION(ID, CTERECEIPT, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEEVENT, CTERECEIPTLETTER, CABVERSIONRECEIPT, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONREGRESS, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONRECEIPTLETTER, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcao/CteRecepcao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteretrecepcao/cteRetRecepcao.asmx',
                        'https://homologacao.cte.sefaz.rs.gov.br/ws/ctecancelamento/ctecancelamento.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteconsulta/CteConsulta.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cteinutilizacao/cteinutilizacao.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/ctestatusservico/CteStatusServico.asmx',
                        'https://cte-homologacao.svrs.rs.gov.br/ws/cterecepcaoevento/cterecepcaoevento.asmx',
                        'https://homologacao.nfe.fazenda.sp.gov.br/cteWEB/services/CteRecepcaoEvento.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '3.00',
                        2,
                        17
                        FROM TBCONNECTION");
            }

            // Either branch hands back 108 strings, in the order they must execute. This method
            // never runs them, so opening the connection and running them, along with any
            // transaction around the whole batch, is left to the caller.
            return returns;
        }
    }
}
