/*
 * Builds the list of SQL statements that registers MDF-e web service connections, without touching
 * a database. For each of 27 state names it adds a production entry and a Homologação entry, and
 * each entry is two statements: an INSERT into TBCONNECTION, then an INSERT…SELECT into
 * TBMDFECONNECTION. GetCommands picks one of two branches on Utility.Provider, and either branch
 * returns 108 strings in pair order. The child insert finds its parent by reading MAX(ID) from
 * TBCONNECTION. So whatever runs the list must execute the strings one at a time, in list order,
 * with no other insert into TBCONNECTION between the two statements of a pair.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.CreateConnections
{
    /// <summary>
    /// The class holds no fields, so nothing carries over between calls. Its only member builds a
    /// fresh command list and returns it.
    /// </summary>
    public static class MDFeCommands
    {
        /// <summary>
        /// Returns the SQL as plain strings and executes nothing; the caller runs them, in list
        /// order. Each string is a complete statement with no parameters and no trailing semicolon,
        /// so each can be sent on its own.
        /// </summary>
        public static List<string> GetCommands()
        {
            // A new list is made on every call. A caller that edits, sorts or clears it does not
            // change what the next call returns.
            var commands = new List<string>();
            // Utility.Provider is read once here. The value 2 selects the first branch; any other
            // value, including 0 or a negative one, selects the else branch. The else branch adds
            // the same 108 statements in the same order, so an edit to one branch needs the
            // matching edit in the other for both results to stay alike.
            if (Utility.Provider == 2)
            {
                // Entry 0 creates the parent row for the first production connection. Only NAME is
                // given, so ID is left for the database to fill, and the following statement has
                // to find that ID on its own.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Produção 3.00')");
                // Entry 1 finds the ID with SELECT MAX(ID) FROM TBCONNECTION; as an aggregate with
                // no GROUP BY it returns exactly one row, so exactly one child row is inserted.
                // Example: if the highest ID before the run was 200 and the database gives the new
                // name 201, the child row gets ID 201, AMBIENTTYPE 1 and UF 12.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        12
                        FROM TBCONNECTION");
                // Entry 2. A pair works only when its two statements run back to back. Another
                // TBCONNECTION insert in between, from this list or another session, would raise
                // MAX(ID) and give that row's ID to the child below.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Produção 3.00')");
                // Entry 3 lists 17 target columns, and the SELECT yields 17 values in the same
                // order: ID, seven endpoint URLs, seven version strings, AMBIENTTYPE, then UF.
                // Adding or moving a column means changing both lists at the same position. Here
                // UF gets 27.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        27
                        FROM TBCONNECTION");
                // Entry 4. Each statement is a verbatim string, so quotes, accents, line breaks
                // and indentation reach the database exactly as written; SQL ignores the extra
                // whitespace.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Produção 3.00')");
                // Entry 5 maps the URLs by position: MDFERECEIPT gets MDFeRecepcao, MDFEREGRESS
                // gets MDFeRetRecepcao, MDFECONSULTATION gets MDFeConsulta, MDFESTATUS gets
                // MDFeStatusServico, MDFEEVENT gets MDFeRecepcaoEvento, MDFECONSULTNOTCLOSED gets
                // MDFeConsNaoEnc and MDFEDFECONSULTATION gets MDFeDistribuicaoDFe. UF is 13.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        13
                        FROM TBCONNECTION");
                // Entry 6. The name is a single-quoted SQL literal, so a name containing an
                // apostrophe would end the literal early; such a quote would have to be doubled
                // before the name is added here.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Produção 3.00')");
                // Entry 7 pairs versions with URL columns in order: the first six CABVERSION
                // columns get '3.00' and CABVERSIONDFECONSULTATION gets '1.00'. The versions are
                // quoted text, while AMBIENTTYPE 1 and UF 16 are bare integers.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        16
                        FROM TBCONNECTION");
                // Entry 8. Nothing checks whether a connection with this name already exists.
                // Running the list a second time adds a second Bahia production row with a new ID
                // instead of updating the first.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Produção 3.00')");
                // Entry 9. Every production child row in this branch uses the host
                // mdfe.svrs.rs.gov.br, so the rows are told apart by the parent name and the UF
                // value, here 29, not by their URLs.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        29
                        FROM TBCONNECTION");
                // Entry 10. If this insert fails and the caller still runs the next string, the
                // child below inserts anyway, but MAX(ID) then points at whichever connection was
                // inserted last before it.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Produção 3.00')");
                // Entry 11 stores UF 23 with AMBIENTTYPE 1. Every production row in this branch
                // uses 1 there and every Homologação row uses 2, matching the word in the parent's
                // NAME.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        23
                        FROM TBCONNECTION");
                // Entry 12 starts the seventh production pair. Pair k always lands at indexes 2k-2
                // and 2k-1, so the list length stays even after each pair; it is 14 once the next
                // string is added.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Produção 3.00')");
                // Entry 13 sets UF 53, the largest UF value anywhere in the list. Like every UF
                // here it is written as a plain integer, not a quoted string.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        53
                        FROM TBCONNECTION");
                // Entry 14. The order of whole pairs does not matter for linking, because each
                // child reads MAX(ID) straight after its own parent. Pairs may be reordered as
                // long as each stays intact.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Produção 3.00')");
                // Entry 15 links UF 32 to the Espírito Santo production name. Continuing the
                // example, if Ceará got 206 and Distrito Federal 207, this name gets 208 under the
                // same numbering and the SELECT copies 208.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        32
                        FROM TBCONNECTION");
                // Entry 16, the ninth production parent. In the running example it would receive
                // ID 209.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Produção 3.00')");
                // Entry 17 copies that ID alongside UF 52 and AMBIENTTYPE 1. Because ID comes from
                // TBCONNECTION, each connection has the same key value in both tables.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        52
                        FROM TBCONNECTION");
                // Entry 18. In the example the tenth production name would be 210, and the list
                // holds 19 strings once it is added.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Produção 3.00')");
                // Entry 19 writes UF 21. The seven URLs are stored exactly as given; nothing in
                // this method checks that they are well formed or reachable.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        21
                        FROM TBCONNECTION");
                // Entry 20. The names 'SEFAZ Mato Grosso Produção 3.00' and 'SEFAZ Mato Grosso do
                // Sul Produção 3.00' share a prefix but are separate strings, and each gets its
                // own ID.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Produção 3.00')");
                // Entry 21 stores UF 51 for the Mato Grosso production row; in the running example
                // this is ID 211.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        51
                        FROM TBCONNECTION");
                // Entry 22, the parent for the Mato Grosso do Sul production row. With 200 as the
                // starting maximum it would be 212.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Produção 3.00')");
                // Entry 23 gives UF 50, and the previous pair gave 51. Values this close are easy
                // to swap when copying a pair, and each must stay with its own parent name.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        50
                        FROM TBCONNECTION");
                // Entry 24 is the 13th production parent; twelve production pairs come before it.
                // Example ID 213.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Produção 3.00')");
                // Entry 25 stores UF 31 and reads MAX(ID) right after entry 24, so it carries 213
                // in the running example.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        31
                        FROM TBCONNECTION");
                // Entry 26 belongs to the 14th of 27 production pairs, which has 13 pairs on each
                // side.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Produção 3.00')");
                // Entry 27 records UF 15. The child insert reads FROM TBCONNECTION only to get
                // MAX(ID), so however many rows that table holds, this statement inserts exactly
                // one row.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        15
                        FROM TBCONNECTION");
                // Entry 28. The NAME text contains the accented í and the verbatim literal carries
                // it unchanged; the name reads back the same only if the column and connection
                // keep non-ASCII text.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Produção 3.00')");
                // Entry 29, UF 25, example ID 215. The next two pairs carry UF 26 and 22.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        25
                        FROM TBCONNECTION");
                // Entry 30. After it the list holds 31 strings, with the child insert for this
                // name still to come.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Produção 3.00')");
                // Entry 31, UF 26. If the previous child insert failed but this parent succeeded,
                // this row still links correctly, because MAX(ID) depends only on TBCONNECTION.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        26
                        FROM TBCONNECTION");
                // Entry 32. In this production group Piauí comes before Paraná. That is harmless,
                // because each pair is independent of the others.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Produção 3.00')");
                // Entry 33 sets UF 22; in the running example it copies ID 217.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        22
                        FROM TBCONNECTION");
                // Entry 34 creates the Paraná production parent, 218 in the example numbering.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Produção 3.00')");
                // Entry 35, UF 41. The values 41, 42 and 43 appear in production pairs 18, 24 and
                // 22 of this group, not next to each other.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        41
                        FROM TBCONNECTION");
                // Entry 36 names the Rio de Janeiro production connection; example ID 219.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Produção 3.00')");
                // Entry 37, UF 33 and AMBIENTTYPE 1. The SELECT has no WHERE clause, so it reads
                // the maximum over the whole table, not just over rows added in this run.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        33
                        FROM TBCONNECTION");
                // Entry 38. This name and 'SEFAZ Rio Grande do Sul Produção 3.00' are separate
                // rows four entries apart; example ID 220.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Produção 3.00')");
                // Entry 39 gives UF 24 to the Rio Grande do Norte production row, copying the ID
                // that entry 38 produced.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        24
                        FROM TBCONNECTION");
                // Entry 40, parent of production pair 21; example ID 221.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Produção 3.00')");
                // Entry 41, UF 14. In the Homologação group Roraima comes after Rondônia rather
                // than before it, which makes no difference to linking.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        14
                        FROM TBCONNECTION");
                // Entry 42 names the Rio Grande do Sul production connection; example ID 222.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Produção 3.00')");
                // Entry 43, UF 43. The list index and the UF value match here only by chance: UF
                // values are written out per pair and never derived from position.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        43
                        FROM TBCONNECTION");
                // Entry 44 creates the Rondônia production parent, 223 in the running example.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Produção 3.00')");
                // Entry 45 carries UF 11, the smallest UF value in the list.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        11
                        FROM TBCONNECTION");
                // Entry 46, the Santa Catarina production name; example ID 224.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Produção 3.00')");
                // Entry 47, UF 42. Santa Catarina has two rows with UF 42, one with AMBIENTTYPE 1
                // here and one with 2 in Homologação pair 51, so UF alone does not identify a row.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        42
                        FROM TBCONNECTION");
                // Entry 48, the São Paulo production parent, whose name contains ã; example ID
                // 225.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Produção 3.00')");
                // Entry 49, UF 35. The endpoint columns point to svrs hosts for this name too, as
                // they do for every name in the list.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        35
                        FROM TBCONNECTION");
                // Entry 50, the Sergipe production parent; example ID 226.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Produção 3.00')");
                // Entry 51, UF 28. One more production pair follows before the Homologação pairs
                // begin.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        28
                        FROM TBCONNECTION");
                // Entry 52 is the last production parent. After the pair below, the list holds 54
                // strings, exactly half of the branch.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Produção 3.00')");
                // Entry 53, UF 17. Example ID 227, the 27th ID of the run if numbering continued
                // from 200.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        17
                        FROM TBCONNECTION");
                // Entry 54 begins the 27 Homologação pairs. Alagoas comes first here, while Acre
                // opens the production group.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Homologação 3.00')");
                // Entry 55 differs from its production counterpart in two ways: every URL uses the
                // mdfe-homologacao.svrs.rs.gov.br host, and AMBIENTTYPE is 2. The paths, versions
                // and UF 27 match. Example ID 228.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        27
                        FROM TBCONNECTION");
                // Entry 56. The Acre Homologação name is a separate row from the Acre production
                // name, so Acre ends up with two TBCONNECTION IDs.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Homologação 3.00')");
                // Entry 57, UF 12 and AMBIENTTYPE 2; example ID 229.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        12
                        FROM TBCONNECTION");
                // Entry 58, the Amazonas Homologação parent; example ID 230.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Homologação 3.00')");
                // Entry 59, UF 13. The URLs keep the same service paths as production; only the
                // host name changes.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        13
                        FROM TBCONNECTION");
                // Entry 60, the Amapá Homologação name, carrying the accented á through the
                // verbatim literal.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Homologação 3.00')");
                // Entry 61, UF 16, with AMBIENTTYPE 2; example ID 231.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        16
                        FROM TBCONNECTION");
                // Entry 62, the fifth Homologação parent; the list reaches 63 strings with it.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Homologação 3.00')");
                // Entry 63, UF 29 with AMBIENTTYPE 2; example ID 232.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        29
                        FROM TBCONNECTION");
                // Entry 64, the Ceará Homologação parent; example ID 233.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Homologação 3.00')");
                // Entry 65, UF 23. The seven quoted version strings after the URLs are the same as
                // in production.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        23
                        FROM TBCONNECTION");
                // Entry 66, the Distrito Federal Homologação parent; example ID 234.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Homologação 3.00')");
                // Entry 67, UF 53. If this SELECT ran before the parent insert, it would return
                // the previous pair's ID, so the parent must come first.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        53
                        FROM TBCONNECTION");
                // Entry 68, the Espírito Santo Homologação parent; example ID 235.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Homologação 3.00')");
                // Entry 69, UF 32. Run alone against an empty TBCONNECTION, MAX(ID) would give
                // NULL for the ID column; in list order the parent insert just above rules that
                // out.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        32
                        FROM TBCONNECTION");
                // Entry 70, the Goiás Homologação parent; example ID 236.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Homologação 3.00')");
                // Entry 71, UF 52, AMBIENTTYPE 2. Both are bare integers, so quoting them would
                // make the insert depend on the database converting text to a number.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        52
                        FROM TBCONNECTION");
                // Entry 72, the Maranhão Homologação parent, whose name contains ã; example ID
                // 237.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Homologação 3.00')");
                // Entry 73, UF 21. The list holds 74 strings after it.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        21
                        FROM TBCONNECTION");
                // Entry 74, the Mato Grosso Homologação parent; example ID 238.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Homologação 3.00')");
                // Entry 75, UF 51 with the homologacao host on all seven URL columns.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        51
                        FROM TBCONNECTION");
                // Entry 76, the Mato Grosso do Sul Homologação parent; example ID 239.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Homologação 3.00')");
                // Entry 77, UF 50, paired with the ID that entry 76 received.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        50
                        FROM TBCONNECTION");
                // Entry 78, the Minas Gerais Homologação parent; example ID 240.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Homologação 3.00')");
                // Entry 79, UF 31, AMBIENTTYPE 2. Like every child row, it sets all 17 listed
                // columns, so no column in this list is left to a default.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        31
                        FROM TBCONNECTION");
                // Entry 80, the Pará Homologação parent; example ID 241.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Homologação 3.00')");
                // Entry 81, UF 15. This is the 41st child insert of the branch.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        15
                        FROM TBCONNECTION");
                // Entry 82, the Paraíba Homologação parent; example ID 242.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Homologação 3.00')");
                // Entry 83, UF 25, read back through MAX(ID) straight after entry 82.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        25
                        FROM TBCONNECTION");
                // Entry 84. In this group Paraná comes before Pernambuco and Piauí, unlike the
                // production order; example ID 243.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Homologação 3.00')");
                // Entry 85, UF 41 with AMBIENTTYPE 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        41
                        FROM TBCONNECTION");
                // Entry 86, the Pernambuco Homologação parent; example ID 244.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Homologação 3.00')");
                // Entry 87, UF 26. Its production twin at entry 31 has the same UF but AMBIENTTYPE
                // 1.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        26
                        FROM TBCONNECTION");
                // Entry 88, the Piauí Homologação parent; example ID 245.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Homologação 3.00')");
                // Entry 89, UF 22, the 45th child insert of the branch.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        22
                        FROM TBCONNECTION");
                // Entry 90, the Rio de Janeiro Homologação parent; example ID 246.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Homologação 3.00')");
                // Entry 91, UF 33, linked to entry 90 through MAX(ID).
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        33
                        FROM TBCONNECTION");
                // Entry 92, the Rio Grande do Norte Homologação parent; example ID 247.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Homologação 3.00')");
                // Entry 93, UF 24 with the homologacao host.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        24
                        FROM TBCONNECTION");
                // Entry 94, the Rio Grande do Sul Homologação parent; example ID 248.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Homologação 3.00')");
                // Entry 95, UF 43 and AMBIENTTYPE 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        43
                        FROM TBCONNECTION");
                // Entry 96. Rondônia comes before Roraima in this group; example ID 249.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Homologação 3.00')");
                // Entry 97, UF 11. This pair can swap places with the Roraima pair without
                // affecting either row.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        11
                        FROM TBCONNECTION");
                // Entry 98, the Roraima Homologação parent; example ID 250.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Homologação 3.00')");
                // Entry 99, UF 14. The list holds 100 strings after it.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        14
                        FROM TBCONNECTION");
                // Entry 100, the Santa Catarina Homologação parent; example ID 251.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Homologação 3.00')");
                // Entry 101, UF 42, the second Santa Catarina row, set apart from entry 47 by
                // AMBIENTTYPE 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        42
                        FROM TBCONNECTION");
                // Entry 102, the São Paulo Homologação parent; example ID 252.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Homologação 3.00')");
                // Entry 103, UF 35 with AMBIENTTYPE 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        35
                        FROM TBCONNECTION");
                // Entry 104, the Sergipe Homologação parent; example ID 253.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Homologação 3.00')");
                // Entry 105, UF 28. One Homologação pair remains in this branch.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        28
                        FROM TBCONNECTION");
                // Entry 106, the last parent of this branch; example ID 254, which is 54 above the
                // starting maximum of 200.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Homologação 3.00')");
                // Entry 107 is the final string of the Provider 2 branch. It stores UF 17 and
                // leaves the list at 108 strings.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        17
                        FROM TBCONNECTION");
            }
            else
            {
                // Else branch, used whenever Provider is not 2. Entry 0 again creates the Acre
                // production parent, and every later entry keeps the same position as in the first
                // branch.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Produção 3.00')");
                // Entry 1 of this branch. Worked with a different start: if the highest ID is 500
                // and the new name gets 501, this SELECT writes 501 with UF 12 and AMBIENTTYPE 1.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        12
                        FROM TBCONNECTION");
                // Entry 2 in the else branch; under the 500-based example the Alagoas production
                // name becomes 502.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Produção 3.00')");
                // Entry 3, UF 27. The 17 columns and 17 SELECT values must stay aligned here just
                // as in the first branch.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        27
                        FROM TBCONNECTION");
                // Entry 4, the Amazonas production parent; example ID 503.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Produção 3.00')");
                // Entry 5, UF 13. The seven production URLs line up with the seven endpoint
                // columns by position.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        13
                        FROM TBCONNECTION");
                // Entry 6, the Amapá production parent; a single quote inside the name would break
                // this literal.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Produção 3.00')");
                // Entry 7, UF 16. Six versions of '3.00' and one '1.00' follow the URLs, in column
                // order.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        16
                        FROM TBCONNECTION");
                // Entry 8, Bahia production. Running this branch twice inserts a second row with
                // the same name.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Produção 3.00')");
                // Entry 9, UF 29; example ID 505.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        29
                        FROM TBCONNECTION");
                // Entry 10, the Ceará production parent. A failure here would leave entry 11
                // reading whatever ID was highest before it.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Produção 3.00')");
                // Entry 11, UF 23 with AMBIENTTYPE 1; example ID 506.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        23
                        FROM TBCONNECTION");
                // Entry 12, the Distrito Federal production parent; the list length becomes 13.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Produção 3.00')");
                // Entry 13, UF 53; example ID 507.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        53
                        FROM TBCONNECTION");
                // Entry 14, Espírito Santo production. Whole pairs can be reordered, but the two
                // statements in a pair cannot be split.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Produção 3.00')");
                // Entry 15, UF 32; example ID 508.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        32
                        FROM TBCONNECTION");
                // Entry 16, the Goiás production parent; example ID 509.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Produção 3.00')");
                // Entry 17, UF 52. The child shares its ID value with the parent row.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        52
                        FROM TBCONNECTION");
                // Entry 18, Maranhão production; example ID 510.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Produção 3.00')");
                // Entry 19, UF 21. The URLs are stored as given and not validated here.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        21
                        FROM TBCONNECTION");
                // Entry 20, Mato Grosso production, a different row from the Mato Grosso do Sul
                // name two entries later.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Produção 3.00')");
                // Entry 21, UF 51; example ID 511.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        51
                        FROM TBCONNECTION");
                // Entry 22, Mato Grosso do Sul production; example ID 512.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Produção 3.00')");
                // Entry 23, UF 50, bound to the ID from entry 22 only.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        50
                        FROM TBCONNECTION");
                // Entry 24, Minas Gerais production; example ID 513.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Produção 3.00')");
                // Entry 25, UF 31, read through MAX(ID) right after entry 24.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        31
                        FROM TBCONNECTION");
                // Entry 26, Pará production, the middle pair of the 27.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Produção 3.00')");
                // Entry 27, UF 15. One row is inserted whatever the size of TBCONNECTION.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        15
                        FROM TBCONNECTION");
                // Entry 28, Paraíba production, with í carried unchanged in the literal.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Produção 3.00')");
                // Entry 29, UF 25; example ID 515.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        25
                        FROM TBCONNECTION");
                // Entry 30, Pernambuco production; example ID 516.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Produção 3.00')");
                // Entry 31, UF 26, independent of whether entry 29 succeeded.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        26
                        FROM TBCONNECTION");
                // Entry 32, Piauí production, placed before Paraná as in the first branch.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Produção 3.00')");
                // Entry 33, UF 22; example ID 517.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        22
                        FROM TBCONNECTION");
                // Entry 34, Paraná production; example ID 518.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Produção 3.00')");
                // Entry 35, UF 41, one of the values 41 to 43 spread across pairs 18, 22 and 24.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        41
                        FROM TBCONNECTION");
                // Entry 36, Rio de Janeiro production; example ID 519.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Produção 3.00')");
                // Entry 37, UF 33. The SELECT reads the table-wide maximum, not a per-run value.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        33
                        FROM TBCONNECTION");
                // Entry 38, Rio Grande do Norte production; example ID 520.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Produção 3.00')");
                // Entry 39, UF 24, linked to entry 38.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        24
                        FROM TBCONNECTION");
                // Entry 40, Roraima production; example ID 521.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Produção 3.00')");
                // Entry 41, UF 14, AMBIENTTYPE 1.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        14
                        FROM TBCONNECTION");
                // Entry 42, Rio Grande do Sul production; example ID 522.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Produção 3.00')");
                // Entry 43, UF 43, written out literally rather than derived from the index.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        43
                        FROM TBCONNECTION");
                // Entry 44, Rondônia production; example ID 523.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Produção 3.00')");
                // Entry 45, UF 11, the smallest UF in this branch too.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        11
                        FROM TBCONNECTION");
                // Entry 46, Santa Catarina production; example ID 524.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Produção 3.00')");
                // Entry 47, UF 42, shared with the Santa Catarina Homologação row at entry 101.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        42
                        FROM TBCONNECTION");
                // Entry 48, São Paulo production; example ID 525.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Produção 3.00')");
                // Entry 49, UF 35 with the svrs production host.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        35
                        FROM TBCONNECTION");
                // Entry 50, Sergipe production; example ID 526.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Produção 3.00')");
                // Entry 51, UF 28; one production pair remains.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        28
                        FROM TBCONNECTION");
                // Entry 52, the last production parent of the else branch; example ID 527.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Produção 3.00')");
                // Entry 53, UF 17. The list now holds 54 strings.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        1,
                        17
                        FROM TBCONNECTION");
                // Entry 54 opens the Homologação pairs of the else branch, again starting with
                // Alagoas; example ID 528.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Alagoas Homologação 3.00')");
                // Entry 55, UF 27. Each URL switches to the mdfe-homologacao.svrs.rs.gov.br host
                // and AMBIENTTYPE becomes 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        27
                        FROM TBCONNECTION");
                // Entry 56, Acre Homologação, a second Acre row beside entry 0; example ID 529.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Acre Homologação 3.00')");
                // Entry 57, UF 12 with AMBIENTTYPE 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        12
                        FROM TBCONNECTION");
                // Entry 58, Amazonas Homologação; example ID 530.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amazonas Homologação 3.00')");
                // Entry 59, UF 13. The service paths match production; only the host differs.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        13
                        FROM TBCONNECTION");
                // Entry 60, Amapá Homologação; example ID 531.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Amapá Homologação 3.00')");
                // Entry 61, UF 16.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        16
                        FROM TBCONNECTION");
                // Entry 62, Bahia Homologação; example ID 532.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Bahia Homologação 3.00')");
                // Entry 63, UF 29 with AMBIENTTYPE 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        29
                        FROM TBCONNECTION");
                // Entry 64, Ceará Homologação; example ID 533.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Ceará Homologação 3.00')");
                // Entry 65, UF 23. The versions are unchanged from production.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        23
                        FROM TBCONNECTION");
                // Entry 66, Distrito Federal Homologação; example ID 534.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Distrito Federal Homologação 3.00')");
                // Entry 67, UF 53. This SELECT relies on entry 66 having run first.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        53
                        FROM TBCONNECTION");
                // Entry 68, Espírito Santo Homologação; example ID 535.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Espírito Santo Homologação 3.00')");
                // Entry 69, UF 32. On an empty table, MAX(ID) alone would give NULL; the parent
                // above prevents that.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        32
                        FROM TBCONNECTION");
                // Entry 70, Goiás Homologação; example ID 536.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Goiás Homologação 3.00')");
                // Entry 71, UF 52 as a bare integer.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        52
                        FROM TBCONNECTION");
                // Entry 72, Maranhão Homologação; example ID 537.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Maranhão Homologação 3.00')");
                // Entry 73, UF 21; the list holds 74 strings after it.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        21
                        FROM TBCONNECTION");
                // Entry 74, Mato Grosso Homologação; example ID 538.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso Homologação 3.00')");
                // Entry 75, UF 51 with the homologacao host.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        51
                        FROM TBCONNECTION");
                // Entry 76, Mato Grosso do Sul Homologação; example ID 539.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Mato Grosso do Sul Homologação 3.00')");
                // Entry 77, UF 50.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        50
                        FROM TBCONNECTION");
                // Entry 78, Minas Gerais Homologação; example ID 540.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Minas Gerais Homologação 3.00')");
                // Entry 79, UF 31. All 17 columns are set explicitly.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        31
                        FROM TBCONNECTION");
                // Entry 80, Pará Homologação; example ID 541.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pará Homologação 3.00')");
                // Entry 81, UF 15.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        15
                        FROM TBCONNECTION");
                // Entry 82, Paraíba Homologação; example ID 542.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraíba Homologação 3.00')");
                // Entry 83, UF 25.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        25
                        FROM TBCONNECTION");
                // Entry 84, Paraná Homologação, ahead of Pernambuco and Piauí; example ID 543.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Paraná Homologação 3.00')");
                // Entry 85, UF 41.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        41
                        FROM TBCONNECTION");
                // Entry 86, Pernambuco Homologação; example ID 544.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Pernambuco Homologação 3.00')");
                // Entry 87, UF 26. It differs from entry 31 by AMBIENTTYPE and host.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        26
                        FROM TBCONNECTION");
                // Entry 88, Piauí Homologação; example ID 545.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Piauí Homologação 3.00')");
                // Entry 89, UF 22.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        22
                        FROM TBCONNECTION");
                // Entry 90, Rio de Janeiro Homologação; example ID 546.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio de Janeiro Homologação 3.00')");
                // Entry 91, UF 33.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        33
                        FROM TBCONNECTION");
                // Entry 92, Rio Grande do Norte Homologação; example ID 547.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Norte Homologação 3.00')");
                // Entry 93, UF 24.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        24
                        FROM TBCONNECTION");
                // Entry 94, Rio Grande do Sul Homologação; example ID 548.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rio Grande do Sul Homologação 3.00')");
                // Entry 95, UF 43.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        43
                        FROM TBCONNECTION");
                // Entry 96, Rondônia Homologação, ahead of Roraima; example ID 549.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Rondônia Homologação 3.00')");
                // Entry 97, UF 11.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        11
                        FROM TBCONNECTION");
                // Entry 98, Roraima Homologação; example ID 550.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Roraima Homologação 3.00')");
                // Entry 99, UF 14; the list holds 100 strings after it.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        14
                        FROM TBCONNECTION");
                // Entry 100, Santa Catarina Homologação; example ID 551.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Santa Catarina Homologação 3.00')");
                // Entry 101, UF 42 with AMBIENTTYPE 2.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        42
                        FROM TBCONNECTION");
                // Entry 102, São Paulo Homologação; example ID 552.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ São Paulo Homologação 3.00')");
                // Entry 103, UF 35.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        35
                        FROM TBCONNECTION");
                // Entry 104, Sergipe Homologação; example ID 553.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Sergipe Homologação 3.00')");
                // Entry 105, UF 28.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        28
                        FROM TBCONNECTION");
                // Entry 106, the last parent of the else branch; example ID 554.
                commands.Add(@"INSERT INTO TBCONNECTION(NAME) VALUES('SEFAZ Tocantins Homologação 3.00')");
                // Entry 107, UF 17, the final string, leaving 108 in the list.
                commands.Add(@"INSERT INTO TBMDFECONNECTION(ID, MDFERECEIPT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEEVENT, MDFECONSULTNOTCLOSED, MDFEDFECONSULTATION, CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS, CABVERSIONEVENT, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF)
                        SELECT MAX(ID),
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcao/MDFeRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferetrecepcao/MDFeRetRecepcao.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsulta/MDFeConsulta.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfestatusservico/MDFeStatusServico.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdferecepcaoevento/MDFeRecepcaoEvento.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/ws/mdfeconsnaoenc/MDFeConsNaoEnc.asmx',
                        'https://mdfe-homologacao.svrs.rs.gov.br/WS/MDFeDistribuicaoDFe/MDFeDistribuicaoDFe.asmx',
                        '3.00', '3.00', '3.00', '3.00', '3.00', '3.00', '1.00',
                        2,
                        17
                        FROM TBCONNECTION");
            }
            // Returns the list with 108 strings whichever branch ran; this method never opens a
            // connection or runs any SQL itself.
            return commands;
        }
    }
}
