/*
 * Runs the Informix-specific SQL behind AbstractColdDAOImpl. It searches document tables into
 * DataSets, assembles document pages with their layout files, creates and checks the layout,
 * document, event, nullify, receipt and request tables, and copies document and event rows from
 * supplied DataSets into a table. Every call uses the inherited dbConnection and dbProvider, and
 * many also pass dbTransaction. The search methods read rows through an IfxDataAdapter's reader
 * into a table shaped by FillSchema. Schema creation has an order: Mascaras before any metadata
 * table, a metadata table before its _EVT table, and _EVT before _COMP. Migration inserts each
 * document row, reads back its new serial OID, and then copies that row's events under the new
 * OID.
 */
using System;
using System.Xml;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Oblato.Parser;
using JalvaTec.Core.DAL;
using JalvaTec.Util;
using System.IO;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;
using JalvaTec.Services.DAO.Core;
using System.Text.RegularExpressions;
using JalvaTec.eForms.VO.Util;
using System.Xml.Linq;
using System.Linq;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.Services.Cache.Logos;
using JalvaTec.eForms.Services.Business.Cold;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    /// <summary>
    /// Table and column names arrive as strings and are joined into the SQL text, while most
    /// looked-up values are bound as parameters built by dbProvider. The three search methods
    /// create an IfxCommand directly instead of calling DataBaseHelper's DataSet methods, which
    /// lets them read rows one at a time and treat the DOC_NFE and XML_NFE columns specially.
    /// </summary>
    public class IfxColdDAOImpl : AbstractColdDAOImpl
    {
        /// <summary>
        /// EVENTID is the SERIAL8 column of the _EVT table, so the maximum for one OID picks that
        /// document's most recently generated event id. Example: events 7, 12 and 15 stored for OID
        /// 40 yield 15.
        /// </summary>
        public override long GetJustInsertedEventId(string tableName, long oid)
        {
            string strQuery = string.Format("select max(eventid) from {0} where oid = {1}", tableName, oid);
            return this.GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, strQuery));
        }

        /// <summary>
        /// Loads the rows whose OID is in idsToExport, returning only visiblefields (every column
        /// when empty) and sorted by fieldSort. Rows are streamed from a sequential-access reader
        /// into a table whose columns come from FillSchema. DOC_NFE and XML_NFE are read as
        /// character data, and every other column goes through GetValue.
        /// </summary>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string visiblefields,
                                                         DataBaseParameters dbParameters, string fieldPrimaryKey, 
                                                         string fieldSort, List<long> idsToExport)
        {
            // A direction is added only when fieldSort has none: sorting on the primary key
            // defaults to descending and any other column to ascending. Example: with
            // fieldPrimaryKey "OID", "OID" becomes "OID DESC" and "IDE_DEMI" becomes "IDE_DEMI
            // ASC", while "IDE_DEMI DESC" is left unchanged.
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
            {
                if (fieldPrimaryKey == fieldSort)
                    fieldSort += " DESC";
                else
                    fieldSort += " ASC";
            }

            StringBuilder strQuery = new StringBuilder(String.Format("SELECT {0} FROM {1}",
                                                                (string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields), documentTableName));

            // Each id is written followed by a comma, and the final comma is then removed.
            // Example: ids 5 and 9 give " WHERE OID IN (5,9)" once the closing parenthesis is
            // appended.
            string whereClause = " WHERE OID IN (";

            foreach (long id in idsToExport)
            {
                whereClause += id.ToString();
                whereClause += ",";
            }

            whereClause = whereClause.Remove(whereClause.Length - 1, 1);

            strQuery.Append(whereClause + ")");

            strQuery.Append(" ORDER BY " + fieldSort);

            DataSet ds = new DataSet();
            // The command gets its text from PrepareInformixCommand and joins the current
            // transaction, so the read sees rows written earlier in that transaction. Each
            // provider parameter is cast to IfxParameter before it is added.
            var command = (IBM.Data.Informix.IfxCommand)this.dbConnection.CreateCommand();
            command.CommandText = DataBaseHelper.PrepareInformixCommand(this.dbConnection, dbTransaction, CommandType.Text, strQuery.ToString());
            command.CommandType = CommandType.Text;
            command.Transaction = dbTransaction as IBM.Data.Informix.IfxTransaction;

            foreach (IDataParameter param in dbParameters)
            {
                command.Parameters.Add(param as IBM.Data.Informix.IfxParameter);
            }

            IBM.Data.Informix.IfxDataAdapter adapter = new IBM.Data.Informix.IfxDataAdapter(command);
            // FillSchema with SchemaType.Mapped adds an empty table named "cold" that has the
            // query's columns. It is the only table in the set, so ds.Tables[0] below refers to
            // it. Values are later added by position, so their order has to follow the reader's
            // columns, which come from the same command.
            adapter.FillSchema(ds, SchemaType.Mapped, "cold");

            // SequentialAccess requires each row's columns to be read in increasing ordinal order
            // and only once. The inner loop visits i from 0 upward and reads each column a single
            // time, which keeps that rule. GetName reads no column data.
            IDataReader dr = adapter.SelectCommand.ExecuteReader(CommandBehavior.SequentialAccess);
            int length = 900067;
            int bufferSize = 900066;
            int index = 0;
            int fieldCount = dr.FieldCount;
            while (dr.Read())
            {
                var values = new object[fieldCount];

                for (int i = 0; i < fieldCount; i++)
                {
                    object value;
                    // DOC_NFE and XML_NFE, matched without regard to case, are copied with
                    // GetChars from character offset 0 into a fresh char array for each row.
                    // Unused slots of that array stay '\0', and removing every '\0' leaves only
                    // the characters actually read.
                    if (dr.GetName(i).ToUpper().Equals("DOC_NFE") || dr.GetName(i).ToUpper().Equals("XML_NFE"))
                    {
                        char[] buffer = new char[bufferSize];
                        dr.GetChars(i, index, buffer, 0, length);
                        value = (new string(buffer)).Replace("\0", "");
                    }
                    else
                    {
                        value = dr.GetValue(i);
                    }

                    values[i] = value;
                }
                // Rows.Add with an object array fills the table's columns by position, applying
                // the schema that FillSchema set up.
                ds.Tables[0].Rows.Add(values);
            }

            // The reader is closed before the adapter and the command are disposed. These calls
            // are reached only when reading finishes without an exception.
            dr.Close();
            adapter.Dispose();
            command.Dispose();

            return ds;
        }

        /// <summary>
        /// Returns only the OID of every row matching whereClause, with the same default-direction
        /// rule for fieldSort, so the full id list of a result set comes back without any document
        /// content. Example: whereClause "IDE_SERIE = 1" and fieldSort "OID", with OID as key, give
        /// "SELECT OID FROM t WHERE IDE_SERIE = 1 ORDER BY OID DESC".
        /// </summary>
        protected override DataSet ExecuteColdSearchQueryGetAllIds(string documentTableName, string whereClause, DataBaseParameters dbParameters, string fieldPrimaryKey, string fieldSort)
        {
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
            {
                if (fieldPrimaryKey == fieldSort)
                    fieldSort += " DESC";
                else
                    fieldSort += " ASC";
            }

            StringBuilder strQuery = new StringBuilder(String.Format("SELECT OID FROM {0}", documentTableName));

            // An empty or null whereClause leaves out the WHERE keyword, so every row of the table
            // is returned.
            if (!string.IsNullOrEmpty(whereClause))
                strQuery.Append(" WHERE " + whereClause);

            strQuery.Append(" ORDER BY " + fieldSort);

            DataSet ds = new DataSet();
            var command = (IBM.Data.Informix.IfxCommand)this.dbConnection.CreateCommand();
            command.CommandText = DataBaseHelper.PrepareInformixCommand(this.dbConnection, dbTransaction, CommandType.Text, strQuery.ToString());
            command.CommandType = CommandType.Text;
            command.Transaction = dbTransaction as IBM.Data.Informix.IfxTransaction;

            foreach (IDataParameter param in dbParameters)
            {
                command.Parameters.Add(param as IBM.Data.Informix.IfxParameter);
            }

            IBM.Data.Informix.IfxDataAdapter adapter = new IBM.Data.Informix.IfxDataAdapter(command);
            adapter.FillSchema(ds, SchemaType.Mapped, "cold");

            // Only OID is selected, so every value is read with GetValue. Reading column 0 once
            // per row still meets the sequential-access rule.
            IDataReader dr = adapter.SelectCommand.ExecuteReader(CommandBehavior.SequentialAccess);
            int fieldCount = dr.FieldCount;
            while (dr.Read())
            {
                var values = new object[fieldCount];

                for (int i = 0; i < fieldCount; i++)
                {
                    object value = dr.GetValue(i);
                    values[i] = value;
                }
                ds.Tables[0].Rows.Add(values);
            }

            dr.Close();
            adapter.Dispose();
            command.Dispose();

            return ds;
        }

        /// <summary>
        /// Returns one page of search results: rows matching whereClause, optionally narrowed by
        /// manifestationDocumentFilterOnly and sorted by fieldSort. The database returns the whole
        /// ordered result, and the page is cut out only in the read loop, which skips the rows
        /// before the page and stops after sizePag rows.
        /// </summary>
        protected override DataSet ExecuteColdSearchQuery(string documentTableName, string whereClause,
                                                         string visiblefields, DataBaseParameters dbParameters,
                                                         string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilterOnly)
        {
            if (fieldSort.IndexOf(" ASC") == -1 && fieldSort.IndexOf(" DESC") == -1)
            {
                if (fieldPrimaryKey == fieldSort)
                    fieldSort += " DESC";
                else
                    fieldSort += " ASC";
            }

            // With the With filter, the query inner-joins each document to its single event row
            // with the highest EVENTID among events of types 2, 3, 4 and 5. That row's TPEVENTO is
            // exposed as MANIFESTACAO and its OID as EVENTOID, and documents with no such event
            // drop out. When visiblefields is empty the "*" returns the joined columns too.
            StringBuilder strQuery = new StringBuilder(String.Format("SELECT {0} FROM {1}",
                                                                    string.IsNullOrEmpty(visiblefields) ? "*" : visiblefields, documentTableName));

            //Se para marcar se o documento possui manifestação

            if (manifestationDocumentFilterOnly == ManifestationDocumentFilter.With)
                strQuery.Append(" INNER JOIN (SELECT EVENTID, OID EVENTOID, TPEVENTO MANIFESTACAO FROM "+ documentTableName + "_EVT WHERE EVENTID "+
                                " IN (SELECT MAX(EVENTID) EVENTID FROM "+ documentTableName + "_EVT WHERE TPEVENTO IN (2,3,4,5) GROUP BY OID)) EVT" +
                                " ON EVENTOID = "+ documentTableName + ".OID" );

            // The WHERE clause follows any join, so whereClause may refer to the joined columns as
            // well as to the document table's own columns.
            if (!string.IsNullOrEmpty(whereClause))
                strQuery.Append(" WHERE " + whereClause);
            // With the Without filter, documents with any event of type 2, 3, 4 or 5 are excluded.
            // The condition is appended as an AND after the where clause, or opens the WHERE.
            if (manifestationDocumentFilterOnly == ManifestationDocumentFilter.Without)
                strQuery.Append((string.IsNullOrEmpty(whereClause) ? " WHERE " : "  AND ") +
                                " OID NOT IN(SELECT OID FROM  " + documentTableName + "_EVT WHERE TPEVENTO IN(2,3,4,5) GROUP BY OID) ");

            strQuery.Append(" ORDER BY " + fieldSort);

            // Page numbers start at 1, and a zero page is read as the first page.
            if (actualPag == 0) actualPag = 1;

            // offsetBegin is the 1-based position of the page's first row. Example: sizePag 20 and
            // actualPag 3 give 20 * 2 + 1 = 41, so rows 1 to 40 are skipped and rows 41 to 60 are
            // kept.
            int offsetBegin = ((sizePag) * (actualPag - 1)) + 1;

            DataSet ds = new DataSet();
            var command = (IBM.Data.Informix.IfxCommand)this.dbConnection.CreateCommand();
            command.CommandText = DataBaseHelper.PrepareInformixCommand(this.dbConnection, dbTransaction, CommandType.Text, strQuery.ToString());
            command.CommandType = CommandType.Text;
            command.Transaction = dbTransaction as IBM.Data.Informix.IfxTransaction;

            foreach (IDataParameter param in dbParameters)
            {
                command.Parameters.Add(param as IBM.Data.Informix.IfxParameter);
            }

            IBM.Data.Informix.IfxDataAdapter adapter = new IBM.Data.Informix.IfxDataAdapter(command);
            adapter.FillSchema(ds, SchemaType.Mapped, "cold");

            IDataReader dr = adapter.SelectCommand.ExecuteReader(CommandBehavior.SequentialAccess);
            int length = 900067;
            int bufferSize = 900066;
            int index = 0;
            int fieldCount = dr.FieldCount;

            int actPos = 0;
            int regIndex = 0;
            // dr.Read() is evaluated before the page-size test. Once sizePag rows are kept, the
            // loop still advances the reader one more row before it stops, and that row is not
            // added. A sizePag of 0 or less returns an empty table.
            while (dr.Read() && actPos < sizePag)
            {
                // regIndex counts only skipped rows and stops growing at offsetBegin - 1. From
                // then on every row read is copied until actPos reaches sizePag.
                if (regIndex < offsetBegin - 1)
                {
                    regIndex++;
                    continue;
                }

                var values = new object[fieldCount];

                for (int i = 0; i < fieldCount; i++)
                {
                    object value;
                    if (dr.GetName(i).ToUpper().Equals("DOC_NFE") || dr.GetName(i).ToUpper().Equals("XML_NFE"))
                    {
                        char[] buffer = new char[bufferSize];
                        dr.GetChars(i, index, buffer, 0, length);
                        value = (new string(buffer)).Replace("\0", "");
                    }
                    else
                    {
                        value = dr.GetValue(i);
                    }

                    values[i] = value;
                }
                ds.Tables[0].Rows.Add(values);
                actPos++;
            }

            dr.Close();
            adapter.Dispose();
            command.Dispose();

            return ds;
        }

        /// <summary>
        /// Loads every page of the document with the given access key in DocSequence order, then
        /// optionally appends pages built from the EXTRADOCS column. Each page gets its layout file
        /// and its content, plus any QR codes and logo named in the compressed XML_DADOSADIC
        /// column, and is marked as a fiscal document.
        /// </summary>
        public override List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, string accessKey, bool generateExtraDocs = false)
        {
            // dbPrefix is the provider's parameter marker, written before each parameter name in
            // the SQL so that the names match those given to CreateParameter.
            string dbPrefix = this.dbProvider.DBParameterPrefix();
            var toReturn = new List<DocumentPage>();

            StringBuilder str = new StringBuilder("SELECT " + documentFieldName + @", MascaraID, EXTRADOCS, XML_DADOSADIC FROM " + tableName + " where ");

            DataBaseParameters parametros = new DataBaseParameters();
            string fieldType, fieldSerie, fieldNumeroNota, fieldItem, fieldVersao;
            // HelperXml derives several out values from the access key. fieldSerie and fieldItem
            // are bound below, and fieldNumeroNota is used only to choose the column name through
            // GetColumnName.
            HelperXml.GetDocumentNumberFields(accessKey, out fieldType, out fieldNumeroNota, out fieldSerie, out fieldItem, out fieldVersao);

            string columnName = HelperXml.GetColumnName(fieldNumeroNota);

            // The three parameters are added in the order their markers appear in the WHERE clause
            // built below: IDE_SERIE, then the number column, then IDE_ID.
            parametros.Add(this.dbProvider.CreateParameter("IDE_SERIE", fieldSerie, ParameterDirection.Input, DbType.Int32));
            parametros.Add(this.dbProvider.CreateParameter(columnName ?? "", fieldItem, ParameterDirection.Input, DbType.Int32));
            parametros.Add(this.dbProvider.CreateParameter("IDE_ID", accessKey, ParameterDirection.Input, DbType.String));

            str.Append("IDE_SERIE=" + dbPrefix + "IDE_SERIE AND ");
            str.Append(columnName + "=" + dbPrefix + columnName + " AND ");
            str.Append("IDE_ID=" + dbPrefix + "IDE_ID ");
            str.Append(" ORDER BY DocSequence ASC");

            DataSet ds;
            // The first attempt filters on series, number and key. If it throws for any reason,
            // the query is rebuilt to filter on IDE_ID alone and run again. An exception from that
            // second attempt reaches the caller.
            try
            {
                ds = DataBaseHelper.ExecuteDataSetWithExtendedBuffer(this.dbConnection, this.dbTransaction, CommandType.Text,
                    str.ToString(), parametros, this.dbProvider, 1);
            }
            catch (Exception)
            {
                // The parameter list is emptied so the retry binds only the IDE_ID parameter that
                // its shorter WHERE clause expects.
                parametros.Clear();
                var newAccessKey = accessKey;
                str = new StringBuilder("SELECT " + documentFieldName + @", MascaraID, EXTRADOCS, XML_DADOSADIC FROM " + tableName + " where ");
                str.Append("IDE_ID=" + dbPrefix + "IDE_ID ");
                str.Append(" ORDER BY DocSequence ASC");

                parametros.Add(this.dbProvider.CreateParameter("IDE_ID", newAccessKey, ParameterDirection.Input, DbType.String));
                ds = DataBaseHelper.ExecuteDataSetWithExtendedBuffer(this.dbConnection, this.dbTransaction, CommandType.Text,
                    str.ToString(), parametros, this.dbProvider, 1);
            }

            // Layout files are cached by MaskId for this call only, so pages that share a layout
            // query Mascaras once. Example: pages with masks A, A and B cause two
            // RetrieveLayoutFile calls, and the first two pages share the same byte array.
            IDictionary<string, byte[]> selectedLayouts = new Dictionary<string, byte[]>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DocumentPage page = new DocumentPage();

                page.MaskId = dr["MascaraID"].ToString();

                if (!selectedLayouts.Keys.Contains(page.MaskId))
                    selectedLayouts[page.MaskId] = this.RetrieveLayoutFile(page.MaskId);

                page.MaskFileBuffer = selectedLayouts[page.MaskId];

                var column = documentFieldName;

                // When the result has no column named documentFieldName, the page text is taken
                // from a column named Content instead.
                if(!dr.Table.Columns.Contains(documentFieldName))
                    column = "Content";

                page.Content = dr[column].ToString();

                // A database null in XML_DADOSADIC converts to an empty string through ToString,
                // so rows without that data skip the QR code and logo steps.
                string content_DADOSADIC = dr["XML_DADOSADIC"].ToString();

                if (!string.IsNullOrEmpty(content_DADOSADIC))
                {
                    // The column holds compressed text, so it is decompressed before
                    // XDocument.Parse, which throws if the result is not well-formed XML.
                    content_DADOSADIC = JalvaTec.Util.Compression.DeCompress(content_DADOSADIC);

                    XDocument doc = XDocument.Parse(content_DADOSADIC);
                    
                    // Each dadosAdicCodigoBarra element anywhere in the document is projected to
                    // its campo, codigo and tipo child values. The query is lazy and runs each
                    // time Any or the loop below enumerates it.
                    var codes = from code in doc.Descendants("dadosAdicCodigoBarra")
                                select new
                                {
                                    campo = code.Element("campo").Value,
                                    codigo = code.Element("codigo").Value,
                                    tipo = code.Element("tipo").Value
                                };

                    if (codes.Any())
                    {
                        // Only entries whose tipo is exactly QRCODE are used. Each one stores a
                        // generated QR image under DADOSADIC_ plus its campo, and its form-field
                        // entry is removed from the page text. Example: campo X with codigo 123
                        // sets page.QrCode["DADOSADIC_X"] and removes "<< /T(DADOSADIC_X) /V(123)
                        // >>" from Content. The text must match exactly, spaces included, to be
                        // removed.
                        foreach (var codeQrCode in codes.Where(code => code.tipo.Equals("QRCODE")))
                        {
                            var campoName = "DADOSADIC_" + codeQrCode.campo;
                            page.QrCode[campoName] = QrCode.QRGen(codeQrCode.codigo);
                            var script = "<< /T(" + campoName + ") /V(" + codeQrCode.codigo + ") >>";
                            page.Content = page.Content.Replace(script, string.Empty);
                        }
                    }

                    // The logo is looked up only when the decompressed text contains
                    // dadosAdicLogo, and the first such element's value is the logo name. A name
                    // found in LogoCacheManager sets page.Logo, while a blank name or a cache miss
                    // leaves the page without a logo.
                    if (content_DADOSADIC.IndexOf("dadosAdicLogo") > -1)
                    {
                        var logoData = doc.Descendants("dadosAdicLogo").Select(logoElement => new
                        {
                            LogoName = logoElement.Value
                        }).First();

                        if (logoData != null && !string.IsNullOrWhiteSpace(logoData.LogoName))
                        {
                            var cachedLogo = LogoCacheManager.Instance.FindLogoByName(logoData.LogoName);

                            if (cachedLogo != null)
                                page.Logo = cachedLogo.Data;
                        }
                    }
                }

                // Pages built from the document table itself are marked fiscal. Pages built from
                // EXTRADOCS are marked non-fiscal in RetrieveExtraDocumentPages.
                page.IsFiscalDocument = true;

                toReturn.Add(page);
            }

            // This second pass over the same rows runs after all fiscal pages are added, so the
            // extra pages come after the document's own pages. Extra pages are appended row by row
            // in DocSequence order. Nothing is added when generateExtraDocs is false.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (generateExtraDocs != false)
                {
                    if (!(dr["EXTRADOCS"] == null))
                    {
                        // A database null becomes an empty string through ToString and is skipped.
                        // Any other value is decompressed and turned into pages.
                        var extraDocs = dr["EXTRADOCS"].ToString();
                        if (extraDocs != string.Empty)
                        {
                            extraDocs = JalvaTec.Util.Compression.DeCompress(extraDocs);
                            var dp = RetrieveExtraDocumentPages(extraDocs);
                            toReturn.AddRange(dp);
                        }
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Builds pages from the ExtraDocuments XML. Each Document child becomes one non-fiscal
        /// page, with its FormName as MaskId and its FDF text as content, except documents whose
        /// TPEVENTO field is 110110. Of those, only the one with the highest NSEQEVENTO is kept,
        /// and its page is added after all other extra pages. Layout files are cached by MaskId for
        /// the call.
        /// </summary>
        private List<DocumentPage> RetrieveExtraDocumentPages(string extraDocumentXml)
        {
            var listExtraDocs = new List<DocumentPage>();
            var extraDocumentLayouts = new Dictionary<string, byte[]>();

            var xdoc = XDocument.Parse(extraDocumentXml);

            var root = xdoc.FindElement("ExtraDocuments");
            var docs = root.FindChildren("Document");

            string cancelamentoExtraDoc = string.Empty;
            // Starting at int.MinValue lets the first matching document win its comparison
            // whatever its sequence value.
            int maxIndexNSEQEVENTO = int.MinValue;

            foreach (var doc in docs)
            {
                DocumentPage page = new DocumentPage();

                var maskid = HelperXml.GetTagValue(doc.ToString(), "FormName");

                // The doubled prefix DOCUMENTO_DOCUMENTO_ is collapsed to DOCUMENTO_ before
                // matching, so both spellings of the field name are recognised. The pattern
                // requires exactly one space between the /T(...) and /V(...) parts.
                var indexTPEVENTO = Regex.IsMatch(doc.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), @"/T\(DOCUMENTO_EVENTO_TPEVENTO\) /V\(110110\)");

                if (indexTPEVENTO)
                {
                    // The sequence is read from the same collapsed text: the matched
                    // /T(DOCUMENTO_EVENTO_NSEQEVENTO) /V(n) fragment is passed through
                    // OnlyNumerics and converted to an int.
                    var currentIndexNSEQEVENTO = Convert.ToInt32(Regex.Match(doc.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), @"/T\(DOCUMENTO_EVENTO_NSEQEVENTO\) /V\(\d*\)").ToString().OnlyNumerics());

                    // The chosen document is the one with the highest NSEQEVENTO, the last one in
                    // document order on a tie. With sequences 2, 1 in that order, the one with 2 is
                    // kept.
                    if (currentIndexNSEQEVENTO >= maxIndexNSEQEVENTO)
                    {
                        cancelamentoExtraDoc = doc.ToString();
                        maxIndexNSEQEVENTO = currentIndexNSEQEVENTO;
                    }

                    // Documents of this event type never become pages inside the loop. Only the
                    // one held in cancelamentoExtraDoc is turned into a page, after the loop.
                    continue;
                }

                page.MaskId = maskid;

                // The FDF child's text has the CDATA opening marker removed and then loses its
                // last three characters. The same two steps are repeated for the set-aside
                // document below, so both kinds of page carry content cut the same way.
                page.Content = doc.FindChild("FDF").ToString().Replace("<![CDATA[", "");
                page.Content = page.Content.Substring(0, page.Content.Length - 3);

                byte[] extraDocument;

                // TryGetValue checks the per-call layout cache. A miss loads the layout from
                // Mascaras and stores it, so later documents with the same FormName reuse the same
                // byte array.
                var isKeyDefined = extraDocumentLayouts.TryGetValue(page.MaskId, out extraDocument);
                
                if(!isKeyDefined)
                {
                    page.MaskFileBuffer = RetrieveLayoutFile(page.MaskId);
                    extraDocumentLayouts.Add(page.MaskId, page.MaskFileBuffer);
                }
                else
                    page.MaskFileBuffer = extraDocument;

                page.IsFiscalDocument = false;
                
                listExtraDocs.Add(page);
            }

            // A blank cancelamentoExtraDoc means no document of that event type was found, and no
            // page is added for it.
            if (!string.IsNullOrWhiteSpace(cancelamentoExtraDoc))
            {
                // The held Document element is reparsed as a standalone XML document so it can be
                // searched with FindElement. Its page is the last entry in the returned list.
                XDocument xDoc = XDocument.Parse(cancelamentoExtraDoc);

                var maskid = HelperXml.GetTagValue(xDoc.ToString(), "FormName");

                DocumentPage page = new DocumentPage();

                page.MaskId = maskid;

                page.Content = xDoc.FindElement("Document").FindChild("FDF").ToString().Replace("<![CDATA[", "");
                page.Content = page.Content.Substring(0, page.Content.Length - 3);

                byte[] extraDocument;

                var isKeyDefined = extraDocumentLayouts.TryGetValue(page.MaskId, out extraDocument);

                if (!isKeyDefined)
                {
                    page.MaskFileBuffer = RetrieveLayoutFile(page.MaskId);
                    extraDocumentLayouts.Add(page.MaskId, page.MaskFileBuffer);
                }
                else
                    page.MaskFileBuffer = extraDocument;

                page.IsFiscalDocument = false;

                listExtraDocs.Add(page);
            }
            
            return listExtraDocs;
        }

        /// <summary>
        /// Creates a String input parameter named after fieldName, with a null initial value.
        /// </summary>
        public override IDataParameter CreateInsertLogTextParameter(string fieldName)
        {
            return this.dbProvider.CreateParameter(fieldName, null, ParameterDirection.Input, DbType.String);
        }

        /// <summary>
        /// Returns true when no stored row has this hash code together with the same value in every
        /// identifier field, that is, when the document is not already stored. Example: hash 1234
        /// with the identifier IDE_ID = K counts rows where HashCode = 1234 AND IDE_ID = K, and a
        /// count of 0 gives true.
        /// </summary>
        public override bool ValidateDocumentHashCode(int hashCode, List<ColdFieldVO> identifierFields, IDictionary<string, Object> identifierValues, string tableName)
        {
            DataBaseParameters dbPars = new DataBaseParameters();
            StringBuilder strQuery = new StringBuilder("SELECT COUNT(*) FROM " + tableName + " where HashCode = @HASHCODE");

            dbPars.Add(this.dbProvider.CreateParameter("@HASHCODE", hashCode, ParameterDirection.Input, DbType.Int32));

            foreach (var field in identifierFields)
            {
                // Each identifier field adds a parameter built from identifierValues under the
                // field's name and a condition on its databaseName column. The dictionary indexer
                // throws KeyNotFoundException when a field has no entry in identifierValues.
                dbPars.Add(this.CreateParameterColdFieldBased(field, identifierValues[field.name]));
                strQuery.Append(" AND ").Append(field.databaseName).Append(" = ").Append(this.dbProvider.DBParameterPrefix()).Append(field.databaseName);
            }

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, strQuery.ToString(), dbPars));

            return (count <= 0);
        }

        /// <summary>
        /// Creates the Mascaras table only when SYSTABLES has no table of that name (compared
        /// upper-cased), so a repeated call does nothing. Both the check and the creation use the
        /// overloads without dbTransaction. Metadata tables reference Mascaras(Nome), so this has
        /// to run before CreateMetadataTable.
        /// </summary>
        public override void CreateBasicDBStructure()
        {
            string sqlCommand = "SELECT COUNT(*) FROM SYSTABLES WHERE UPPER(TABNAME) = 'MASCARAS'";

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, CommandType.Text, sqlCommand));

            if (count == 0)
            {
                sqlCommand = @"CREATE TABLE Mascaras(Nome varchar(50) NOT NULL PRIMARY KEY,Arquivo BYTE NOT NULL,Data date NOT NULL,Descricao varchar(255)) LOCK MODE ROW";
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);
            }
        }

        /// <summary>
        /// Creates coldTableName_EVT and then, in this order, its primary key, a foreign key from
        /// OID to the document table's OID, row-level locking and an index on TPEVENTO. The
        /// document table must already exist with an OID column. Example: coldTableName NFE creates
        /// NFE_EVT with the constraint FK_NFE_EVT_1 and the index IX_NFE_EVT_2.
        /// </summary>
        public override void CreateEventTable(string coldTableName)
        {
            string sqlCommand = "CREATE TABLE " + coldTableName + "_EVT(EVENTID SERIAL8 NOT NULL," +
                          "OID INT8 NOT NULL," +
                          "XML_PROCEVENTO TEXT in standarddbsblob NOT NULL," +
                          "TPEVENTO SMALLINT NOT NULL," +
                          "NSEQ SMALLINT NOT NULL," +
                          "NPROT INT8 NOT NULL," +
                          "DHREGEVENTO DATETIME YEAR TO FRACTION(5) NOT NULL);";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = "ALTER TABLE " + coldTableName + "_EVT ADD CONSTRAINT PRIMARY KEY (EVENTID);";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = "ALTER TABLE " + coldTableName + "_EVT ADD CONSTRAINT FOREIGN KEY(OID) REFERENCES " + coldTableName +
                         " (OID) CONSTRAINT FK_" + coldTableName + "_EVT_1;";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = "alter table " + coldTableName + "_EVT modify lock mode (ROW);";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = "CREATE INDEX IX_" + coldTableName + "_EVT_2 ON " + coldTableName + "_EVT (TPEVENTO)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);
        }


        /// <summary>
        /// Template for the nullify table, where {0} is replaced by the cold table name, so NFE
        /// gives NFE_INUT. CreateNullifyTableScript and CreateNullifyTable both format this same
        /// text, so they describe the same table.
        /// </summary>
        private string _createTableNullifyScript = @"CREATE TABLE {0}_INUT
                                                    (
                                                        ID SERIAL8 NOT NULL, 
                                                        CUF SMALLINT NOT NULL, 
                                                        YEAR SMALLINT NOT NULL,
                                                        CNPJ INT8 NOT NULL, 
                                                        MODEL SMALLINT NOT NULL, 
                                                        SERIE INTEGER NOT NULL, 
                                                        NNFINI INTEGER NOT NULL, 
                                                        NNFFIN INTEGER NOT NULL, 
                                                        XJUST VARCHAR(255) NOT NULL, 
                                                        DHRECEIVE DATETIME YEAR TO FRACTION(5) NOT NULL, 
                                                        NPROT INT8 NOT NULL, 
                                                        XML_INUT TEXT NOT NULL,
                                                        CNPJ_STR VARCHAR(14)
                                                    )";

        /// <summary>
        /// Primary-key and row-lock templates for the _INUT table. They are formatted with the same
        /// cold table name and applied after the table template.
        /// </summary>
        private string _createPkNullifyScript = "ALTER TABLE {0}_INUT ADD CONSTRAINT PRIMARY KEY (ID);";
        private string _createModifyLockNullidyScript = "ALTER TABLE {0}_INUT modify lock mode (ROW);";

        /// <summary>
        /// Returns the three nullify statements as one text, separated by blank lines, without
        /// running them. CreateNullifyTable executes the same statements one by one.
        /// </summary>
        public override string CreateNullifyTableScript(string coldTableName)
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine(string.Format(_createTableNullifyScript, coldTableName));
            str.AppendLine();
            str.AppendLine(string.Format(_createPkNullifyScript, coldTableName));
            str.AppendLine();
            str.AppendLine(string.Format(_createModifyLockNullidyScript, coldTableName));

            return str.ToString();
        }

        /// <summary>
        /// Runs the table, primary-key and lock statements in that order, without dbTransaction.
        /// The key and lock steps need the table created by the first statement.
        /// </summary>
        public override void CreateNullifyTable(string coldTableName)
        {
            var sqlCommand = string.Format(_createTableNullifyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = string.Format(_createPkNullifyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = string.Format(_createModifyLockNullidyScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Template for the _COMP table, where {0} is the cold table name. Its EVENTID column is
        /// tied to the _EVT table by the foreign-key template below.
        /// </summary>
        private string _createTableDeliveryReceiptScript = @"CREATE TABLE {0}_COMP
                                                    (
                                                        ID SERIAL8 NOT NULL, 
                                                        EVENTID int8,
                                                        COMP BYTE in standarddbsblob NOT NULL
                                                      );";

        private string _createPkDeliveryReceiptScript = "ALTER TABLE {0}_COMP ADD CONSTRAINT PRIMARY KEY (ID);";

        /// <summary>
        /// {0} appears three times, so NFE gives the constraint FK_NFE_COMP_NFE_EVT referencing
        /// NFE_EVT. The _EVT table has to exist before this constraint is added, so
        /// CreateEventTable must run first.
        /// </summary>
        private string _createFKDeliveryReceiptScript = "ALTER TABLE {0}_COMP ADD CONSTRAINT FOREIGN KEY (EVENTID) REFERENCES {0}_EVT (EVENTID) CONSTRAINT FK_{0}_COMP_{0}_EVT";

        private string _createModifyLockDeliveryReceiptScript = "ALTER TABLE {0}_COMP modify lock mode (ROW);";


        /// <summary>
        /// Returns the four _COMP statements as one text separated by blank lines, in the order
        /// table, primary key, foreign key, lock mode, without executing them.
        /// </summary>
        public override string CreateDeliveryReceiptTableScript(string coldTableName)
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine(string.Format(_createTableDeliveryReceiptScript, coldTableName));
            str.AppendLine();
            str.AppendLine(string.Format(_createPkDeliveryReceiptScript, coldTableName));
            str.AppendLine();
            str.AppendLine(string.Format(_createFKDeliveryReceiptScript, coldTableName));
            str.AppendLine();
            str.AppendLine(string.Format(_createModifyLockDeliveryReceiptScript, coldTableName));

            return str.ToString();
        }

        /// <summary>
        /// Executes the same four statements as CreateDeliveryReceiptTableScript, in the same order
        /// and without dbTransaction.
        /// </summary>
        public override void CreateDeliveryReceiptTable(string coldTableName)
        {
            var sqlCommand = string.Format(_createTableDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = string.Format(_createPkDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = string.Format(_createFKDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);

            sqlCommand = string.Format(_createModifyLockDeliveryReceiptScript, coldTableName);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, CommandType.Text, sqlCommand);
        }


        /// <summary>
        /// Builds and runs a CREATE TABLE for a metadata definition. The table gets an OID SERIAL8
        /// key, one column per distinct databasename in the fields element, and extra columns
        /// chosen by allowMultiplePages and the metadata's SpecialKind. Identifier fields are
        /// gathered into one composite index, and CreateIndexes runs afterwards. The table is
        /// created inside dbTransaction.
        /// </summary>
        public override void CreateMetadataTable(string metadataFile, string tableName, bool allowMultiplePages)
        {
            string metData = metadataFile;
            string fieldObg;
            string fieldType = "";

            StringReader sr = new StringReader(metData);
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(sr);
            XmlElement root = xmldoc.DocumentElement;
            StringBuilder sql = new StringBuilder();
            StringBuilder strIndexIdent = new StringBuilder();
            IDictionary<string, Object> fieldNames = new Dictionary<string, Object>();
            string coldTable = tableName;

            sql.AppendLine("CREATE TABLE " + coldTable + "(OID SERIAL8 NOT NULL PRIMARY KEY,");


            // Fields are read by position from the fields element's child nodes. Each node is
            // expected to carry the databasename, fieldkind, size, required and isidentifier
            // attributes; a missing attribute throws NullReferenceException when .Value is read.
            int fieldsCount = root["fields"].ChildNodes.Count;
            for (int i = 0; i < fieldsCount; i++)
            {
                var fieldName = root["fields"].ChildNodes[i].Attributes["databasename"].Value.ToString();

                // A databasename already seen is skipped entirely, so the first definition wins.
                // Example: two fields both named IDE_ID produce a single IDE_ID column taken from
                // the first.
                if (fieldNames.ContainsKey(fieldName))
                {
                    continue;
                }
                else
                {
                    fieldNames.Add(fieldName, null);
                }                

                // The comma separating column definitions is written before every node except the
                // first. Duplicates skip it too, because they continue before reaching this line.
                if (i > 0) sql.AppendLine(",");

                string field = root["fields"].ChildNodes[i].Attributes["fieldkind"].Value.ToString();

                string size = root["fields"].ChildNodes[i].Attributes["size"].Value.ToString();

                string obg = root["fields"].ChildNodes[i].Attributes["required"].Value.ToString();

                // fieldkind maps to an Informix type: integer to integer, string to varchar, blob
                // and longtext to text, datetime and timestamp to datetime year to second, and
                // double to float.
                if (field == "integer")
                {
                    fieldType = "integer";
                }

                if (field == "string")
                {
                    fieldType = "varchar";
                }

                if (field == "blob" || field == "longtext")
                {
                    fieldType = "text";
                }

                if (field == "datetime" || field == "timestamp")
                {
                    fieldType = "datetime year to second";
                }

                if (field == "double")
                {
                    fieldType = "float";
                }

                // Only the exact text true in required yields NOT NULL, whereas isidentifier is
                // compared without regard to case.
                fieldObg = (obg == "true" ? "NOT NULL" : "");

                bool fieldIndexIdentifier = root["fields"].ChildNodes[i].Attributes["isidentifier"].Value.ToString().ToUpper() == "TRUE";

                // String columns use the size attribute, and the other known kinds ignore it.
                // Example: a required string field NOME with size 60 gives "NOME varchar (60) NOT
                // NULL", and an optional integer field N gives "N integer ".
                if (field == "string")
                {
                    sql.AppendLine(fieldName + " " + fieldType + " (" + size + ") " + fieldObg);
                }

                if (field == "integer" || field == "blob" || field == "longtext" || field == "datetime" || field == "timestamp" || field == "double")
                {
                    sql.AppendLine(fieldName + " " + fieldType + " " + fieldObg);
                }

                // Identifier columns are collected in field order as a comma-separated list, such
                // as "IDE_ID,IDE_SERIE", for the composite index created below.
                if (fieldIndexIdentifier)
                {
                    if (strIndexIdent.Length > 0)
                        strIndexIdent.Append(",");
                    strIndexIdent.Append(fieldName);
                }
            }

            fieldNames.Clear();
            fieldNames = null;

            // Tables that allow several pages per document get DocSequence, which defaults to 1.
            // The page queries in this class filter and sort on it.
            if (allowMultiplePages)
            {
                sql.AppendLine(",DocSequence smallint DEFAULT 1 not null");
            }

            // The metadata text is loaded a second time into ColdMetadataVO to read its
            // SpecialKind, which decides the extra columns.
            ColdMetadataVO metadata = new ColdMetadataVO();
            metadata.LoadFields(metadataFile, false);

            // Any kind other than None gets EXTRADOCS and IDE_ID_RELATED, and CTe also gets
            // IDE_ID_ANNULMENT and IDE_ID_SUBSTITUTE. Every kind except CTeEntrada gets HashCode
            // and MascaraID, the latter with a foreign key to Mascaras(Nome), so Mascaras must
            // already exist.
            if (metadata.SpecialKind != SpecialMetadataKind.None)
                sql.Append(",EXTRADOCS TEXT, IDE_ID_RELATED VARCHAR(48)");

            if (metadata.SpecialKind == SpecialMetadataKind.CTe)
                sql.Append(",IDE_ID_ANNULMENT VARCHAR(48), IDE_ID_SUBSTITUTE VARCHAR(48)");

            if (metadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
            {
                sql.Append(",HashCode INTEGER NOT NULL");
                sql.Append(",MascaraID VARCHAR(50) NOT NULL, FOREIGN KEY(MascaraID) REFERENCES Mascaras(Nome)");
            }

            sql.AppendLine(")");
            sql.AppendLine(" LOCK MODE ROW");

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql.ToString());

            // The composite identifier index, named tableName_IX, is created only for SpecialKind
            // None and only when at least one field is an identifier.
            if (metadata.SpecialKind == SpecialMetadataKind.None)
            {
                if (!string.IsNullOrEmpty(strIndexIdent.ToString()))
                    CreateIndex(tableName, strIndexIdent.ToString());
            }

            // CreateIndexes from the base class then runs for every kind, using the parsed
            // metadata.
            this.CreateIndexes(metadata, tableName);
        }

        /// <summary>
        /// Builds "CREATE INDEX tableName_IX ON tableName (fields)" from the comma-separated list
        /// collected by CreateMetadataTable. Example: NFE with IDE_ID,IDE_SERIE gives "CREATE INDEX
        /// NFE_IX ON NFE (IDE_ID,IDE_SERIE)".
        /// </summary>
        private void CreateIndex(string tableName, string fields)
        {

            string sql = "CREATE INDEX " + tableName + "_IX ON " + tableName;

            sql = sql + " (" + fields + ")";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Returns true when SYSTABLES holds a table whose upper-cased name equals tableName
        /// upper-cased, so the lookup ignores case. A null name is searched as an empty string. The
        /// query runs with a null transaction.
        /// </summary>
        public override bool FindTable(string tableName)
        {
            string strQuery = "SELECT COUNT(*) FROM SYSTABLES WHERE UPPER(TABNAME) = @TABNAME";

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("@TABNAME", (tableName ?? string.Empty).ToUpperInvariant(), ParameterDirection.Input, DbType.String));

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, null, CommandType.Text, strQuery, dbParameters, this.dbProvider);

            int r;

            // COUNT(*) yields one row, so the result depends on that count parsing as an int
            // greater than zero.
            return ds != null && ds.Tables.Count > 0 && int.TryParse(ds.Tables[0].Rows[0][0].ToString(), out r) && r > 0;
        }

        /// <summary>
        /// Returns true when the named table has a column of the given name, with both names
        /// compared upper-cased through the SYSCOLUMNS and SYSTABLES join. Null names are searched
        /// as empty strings. Unlike FindTable, this query runs inside dbTransaction.
        /// </summary>
        public override bool ColumnExists(string tableName, string fieldName)
        {
            string strQuery = @"SELECT count(sc.COLNAME)
                           FROM SYSCOLUMNS sc
                           INNER JOIN SYSTABLES st ON st.TABID = sc.TABID
                           WHERE UPPER(st.TABNAME) = @TABNAME AND
                                 UPPER(sc.COLNAME) = @COLNAME";

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("@TABNAME", (tableName ?? string.Empty).ToUpperInvariant(), ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("@COLNAME", (fieldName ?? string.Empty).ToUpperInvariant(), ParameterDirection.Input, DbType.String));

            DataSet table = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, strQuery, dbParameters, dbProvider);

            return (Convert.ToInt16(table.Tables[0].Rows[0][0]) > 0);
        }

        /// <summary>
        /// Compares the metadata fields with the table's actual columns in both directions and
        /// returns one message per mismatch, so an empty list means they agree. Names are compared
        /// upper-cased. Columns that CreateMetadataTable adds on its own are exempt from the second
        /// check.
        /// </summary>
        public override List<string> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, string tableName)
        {
            List<string> problems = new List<string>();

            string strQuery = "SELECT sc.COLNAME, sc.COLTYPE, sc.COLLENGTH, SC " +
                                "FROM SYSCOLUMNS sc " +
                                "INNER JOIN SYSTABLES st ON st.TABID = sc.TABID " +
                                "WHERE UPPER(st.TABNAME) = @TABNAME";

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("@TABNAME", (tableName ?? string.Empty).ToUpperInvariant(), ParameterDirection.Input, DbType.String));

            DataSet tableMetadata = DataBaseHelper.ExecuteDataSet(this.dbConnection, null, CommandType.Text, strQuery, dbParameters, dbProvider);

            // First pass: each metadata field whose databaseName is missing from SYSCOLUMNS adds a
            // message. Example: a field DEST_FONE absent from the table adds "O campo DEST_FONE
            // não está na tabela".
            foreach (var colmetaFields in metaFields)
            {
                bool found = false;

                foreach (DataRow row in tableMetadata.Tables[0].Rows)
                {
                    string columnMetadataTableRetrieved = Convert.ToString(row["COLNAME"]).ToUpper();

                    if (columnMetadataTableRetrieved == colmetaFields.databaseName.ToUpper())
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    string misingField = "O campo " + colmetaFields.databaseName + " não está na tabela";

                    problems.Add(misingField);
                }
            }


            // Second pass: each table column not described by any metadata field adds a message,
            // except the key, page, hash, layout and special-kind columns listed below. Each pass
            // scans the other list in full, so the cost grows with the product of both sizes.
            foreach (DataRow row in tableMetadata.Tables[0].Rows)
            {
                string columnMetadataTableRetrieved = Convert.ToString(row["COLNAME"]).ToUpper();

                if (columnMetadataTableRetrieved == "OID"
                    || columnMetadataTableRetrieved == "DOCSEQUENCE"
                    || columnMetadataTableRetrieved == "HASHCODE"
                    || columnMetadataTableRetrieved == "MASCARAID"
                    || columnMetadataTableRetrieved == "EXTRADOCS"
                    || columnMetadataTableRetrieved == "IDE_ID_RELATED"
                    || columnMetadataTableRetrieved == "IDE_ID_ANNULMENT"
                    || columnMetadataTableRetrieved == "IDE_ID_SUBSTITUTE")
                {
                    continue;
                }

                bool found = false;

                foreach (var columnMetaData in metaFields)
                {
                    if (columnMetadataTableRetrieved == columnMetaData.databaseName.ToUpper())
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    string misingField = "O campo " + columnMetadataTableRetrieved + " não está na lista de campos dos metadados";

                    problems.Add(misingField);
                }
            }

            return problems;
        }

        /// <summary>
        /// Lists every Mascaras row with its name, date and description. When retrieveMask is true,
        /// each layout's file is fetched through RetrieveLayoutFile with one more query per row.
        /// </summary>
        public override List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask)
        {
            var toReturn = new List<DocumentLayoutVO>();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, null, CommandType.Text, "SELECT Nome,Data,Descricao FROM Mascaras", null, dbProvider);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                var layout = new DocumentLayoutVO();
                layout.Name = Convert.ToString(dr["Nome"]);
                layout.Date = Convert.ToDateTime(dr["Data"]);
                layout.Description = Convert.ToString(dr["Descricao"]);
                if (retrieveMask) layout.FileBuffer = this.RetrieveLayoutFile(layout.Name);
                toReturn.Add(layout);
            }
            return toReturn;
        }

        /// <summary>
        /// Returns the ARQUIVO bytes of the Mascaras row whose NOME equals layoutID. The read runs
        /// inside dbTransaction, so a layout inserted earlier in the same transaction is found.
        /// Only the first row is read, and NOME is the table's primary key.
        /// </summary>
        public override byte[] RetrieveLayoutFile(object layoutID)
        {
            IProvider dbProvider = this.dbProvider;
            DataBaseParameters dbParameters = new DataBaseParameters();
            IDataParameter dbParameter = dbProvider.CreateParameter("@NOME", layoutID, ParameterDirection.Input, DbType.String);
            dbParameters.Add(dbParameter);

            string sqlCommand = "SELECT ARQUIVO FROM MASCARAS WHERE NOME = @NOME";
            DataSet table = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand, dbParameters, dbProvider);

            if (table.Tables[0].Rows[0][0] != null)
                return (byte[])table.Tables[0].Rows[0][0];
            else
                return null;
        }

        /// <summary>
        /// Returns true when no Mascaras row has this name yet, so inserting the layout will not
        /// clash with the Nome primary key.
        /// </summary>
        public override bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout)
        {
            var dbProvide = this.dbProvider;
            IDataParameter layoutName = dbProvide.CreateParameter("@LAYOUTNAME", documentLayout.Name, ParameterDirection.Input, DbType.String);
            var dbParameters = new DataBaseParameters();
            dbParameters.Add(layoutName);

            var count = DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, "SELECT COUNT(*) FROM Mascaras WHERE Nome = @LAYOUTNAME", dbParameters);
            var i = Convert.ToInt32(count);
            return i <= 0;
        }

        /// <summary>
        /// Inserts a new Mascaras row, with the parameters added in the same order as their markers
        /// in the VALUES list. Calling ValidateDocumentLayoutInsert first avoids a primary-key
        /// violation on Nome.
        /// </summary>
        public override void InsertDocumentLayout(DocumentLayoutVO documentLayout)
        {
            var dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("@Nome", documentLayout.Name, ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("@Arquivo", documentLayout.FileBuffer, ParameterDirection.Input, DbType.Binary));
            dbParameters.Add(this.dbProvider.CreateParameter("@Data", documentLayout.Date, ParameterDirection.Input, DbType.Date));
            dbParameters.Add(this.dbProvider.CreateParameter("@Descricao", documentLayout.Description, ParameterDirection.Input, DbType.String));

            var sqlCommand = "INSERT INTO Mascaras(Nome,Arquivo,Data,Descricao) VALUES(@Nome,@Arquivo,@Data,@Descricao)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand, dbParameters, false);
        }

        /// <summary>
        /// Replaces the date, file and description of the layout named by documentLayout.Name.
        /// Parameters are added in the order their markers appear, so Name comes last for the WHERE
        /// clause. A name with no row updates nothing.
        /// </summary>
        public override void UpdateDocumentLayout(DocumentLayoutVO documentLayout)
        {
            var dbParameters = new DataBaseParameters();
            dbParameters.Add(this.dbProvider.CreateParameter("@Date", documentLayout.Date, ParameterDirection.Input, DbType.Date));
            dbParameters.Add(this.dbProvider.CreateParameter("@File", documentLayout.FileBuffer, ParameterDirection.Input, DbType.Binary));
            dbParameters.Add(this.dbProvider.CreateParameter("@Description", documentLayout.Description, ParameterDirection.Input, DbType.String));
            dbParameters.Add(this.dbProvider.CreateParameter("@Name", documentLayout.Name, ParameterDirection.Input, DbType.String));


            var sqlCommand = "UPDATE MASCARAS SET DATA = @Date, ARQUIVO = @File , DESCRICAO = @Description WHERE NOME = @Name";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand, dbParameters, false);
        }

        /// <summary>
        /// Returns the ide_cuf and emit_cnpj pairs found in the table, sorted by emit_cnpj. The
        /// GROUP BY already makes each pair appear once.
        /// </summary>
        public override DataTable GetCnpjs(string tableName)
        {
            var sqlCommand = string.Format("select distinct(ide_cuf), emit_cnpj from {0} group by emit_cnpj, ide_cuf order by emit_cnpj", tableName);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand, this.dbProvider).Tables[0];
        }

        /// <summary>
        /// Reads at most querySize rows with OID greater than lastId, in OID order, so passing the
        /// largest OID of one batch as lastId fetches the next batch. Example: lastId 0 and
        /// querySize 500 return the first 500 rows, and if the last of them has OID 812, lastId 812
        /// continues from there.
        /// </summary>
        public override DataTable GetRows(string tableName, long lastId, int querySize)
        {
            var sqlCommand = string.Format("SELECT FIRST {1} OID, IDE_ID, IDE_DEMI, XML_NFE, DOC_NFE, XML_AUT, XML_CANC, DOCSEQUENCE, STATUSNFE FROM {0} WHERE OID > @OID ORDER BY OID ASC", tableName, querySize);

            DataBaseParameters param = new DataBaseParameters();
            param.Add(this.dbProvider.CreateParameter("@OID", lastId, ParameterDirection.Input, DbType.Int64));

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand, param, this.dbProvider).Tables[0];
        }

        /// <summary>
        /// Returns XML_AUT, XML_CANC, XML_NFE, XML_DADOSADIC, EMIT_CNPJ and IDE_CUF from the
        /// DOCSEQUENCE 1 row of the document with the given IDE_ID.
        /// </summary>
        public override DataTable GetSpecificRow(string tableName, string nfeKey)
        {
            var sqlCommand = string.Format("SELECT XML_AUT, XML_CANC, XML_NFE, XML_DADOSADIC, EMIT_CNPJ, IDE_CUF FROM {0} WHERE IDE_ID = @IDE_ID AND DOCSEQUENCE = 1", tableName);

            DataBaseParameters param = new DataBaseParameters();
            param.Add(this.dbProvider.CreateParameter("@IDE_ID", nfeKey, ParameterDirection.Input, DbType.String));

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand, param, this.dbProvider).Tables[0];
        }

        public override IDbCommand PrepareCommandText(string commandText)
        {
            commandText = commandText.Replace("(paramSintax)", "@");


            return DataBaseHelper.PrepareCommand(this.dbConnection, this.dbTransaction, CommandType.Text, commandText);
        }

        /// <summary>
        /// Runs a prepared command once per entry of paramsValues, reusing one parameter set whose
        /// names are "@" plus each ParameterName. Each values array is matched to lstParameters by
        /// position, and each value is converted to its parameter's DbType first. A values array
        /// longer than lstParameters throws ArgumentOutOfRangeException.
        /// </summary>
        public override void ExecutePreparedCommand(IDbCommand command, List<Business.Cold.ParameterFieldVO> lstParameters, List<object[]> paramsValues)
        {
            var dbParameters = new DataBaseParameters();

            foreach (var parameter in lstParameters)

            {

                dbParameters.Add(this.dbProvider.CreateParameter("@" + parameter.ParameterName, "", ParameterDirection.Input, parameter.ParamaterType));

            }

            // Values are written in place for each entry, so a parameter not reached by a shorter
            // values array keeps the previous entry's value.
            foreach (var values in paramsValues)

            {

                int index = 0;

                foreach (var value in values)

                {

                    var p = lstParameters[index];

                    // Date and DateTime values go through Convert.ToDateTime, Int16, Int32 and
                    // Int64 go through the matching Convert call, and any other type is passed
                    // unchanged. Example: the value "42" for an Int32 parameter becomes 42.
                    switch (p.ParamaterType)

                    {

                        case DbType.Date:
                            dbParameters[index].Value = Convert.ToDateTime(value);
                            break;
                        case DbType.DateTime:
                            dbParameters[index].Value = Convert.ToDateTime(value);
                            break;
                        case DbType.Int16:
                            dbParameters[index].Value = Convert.ToInt16(value);
                            break;
                        case DbType.Int32:
                            dbParameters[index].Value = Convert.ToInt32(value);
                            break;
                        case DbType.Int64:
                            dbParameters[index].Value = Convert.ToInt64(value);
                            break;
                        default:
                            dbParameters[index].Value = value;
                            break;

                    }

                    index++;

                }
                DataBaseHelper.ExecutePreparedCommand(command, dbParameters);
            }
        }        

        /// <summary>
        /// Copies each document row of sourceRegisters into tableName, then copies that row's
        /// events from sourceRegistersEvents, and marks every copied row with LEGADO = 1. The
        /// column list comes from the source and is adjusted to what the destination has, and some
        /// columns are filled from the document's decompressed XML. Returns true when observer.Stop
        /// interrupts the copy and false when all rows are done.
        /// </summary>
        public override bool MigrateColdRegisters(string tableName, DataSet sourceRegisters, DataSet sourceRegistersEvents, IProgressBarAndLogObserver observer, bool compact)
        {
            DataBaseParameters dbParameters = new DataBaseParameters(this.dbProvider);
            List<string> fieldsToInsert = new List<string>();

            // OID is left out because the destination generates it through its SERIAL8 key, and
            // IMPORTED is not copied. Names are upper-cased so the checks below match whatever
            // case the source uses.
            foreach (DataColumn dc in sourceRegisters.Tables[0].Columns)
                if (dc.ColumnName.ToUpper() != "OID" && dc.ColumnName.ToUpper() != "IMPORTED")
                    fieldsToInsert.Add(dc.ColumnName.ToUpper());

            bool modelo55 = false;
            bool fillInFieldStatusMDFE = false;
            bool fillInFieldTransporte = false;
            bool fillInFieldCTeCliente = false;
            bool fillInFieldCTeEmitente = false;
            bool fillInFieldCTeNatOp = false;
            bool fillInFieldCteDest = false;
            bool fillInCteIdeDest = false;
            bool fillInFieldCNTotalIPI = false;
            bool fillInFieldCTotalPIS = false;
            bool fillInFieldCTotalCOFINS = false;
            bool fillInFieldCTotalVNF = false;
            bool fillInFieldCTotalVBC = false;
            bool fillInFieldCBuy = false;

            // The source's columns decide which XML is read. STATUSNFE sets modelo55, which reads
            // XML_NFE. Otherwise STATUS_MDFE sets fillInFieldStatusMDFE, which reads XML_MDFE, and
            // any other source is read from XML_CTE.
            if (fieldsToInsert.Contains("STATUSNFE"))
            {
                modelo55 = true;

                // TRANSP_IE is added for modelo55 sources that lack it, and it is filled from IE
                // under transporta in the XML.
                if (!fieldsToInsert.Contains("TRANSP_IE"))
                {
                    fieldsToInsert.Add("TRANSP_IE");

                    fillInFieldTransporte = true;
                }
            }
            else if (fieldsToInsert.Contains("STATUS_MDFE"))
                fillInFieldStatusMDFE = true;

            // DEST_CPF is added, and filled from the XML, for any source that lacks it, except the
            // STATUS_MDFE kind.
            if (!fieldsToInsert.Contains("DEST_CPF") && !fillInFieldStatusMDFE)
            {
                fieldsToInsert.Add("DEST_CPF");

                fillInFieldCteDest = true;
            }

            if (!fieldsToInsert.Contains("LEGADO"))
                fieldsToInsert.Add("LEGADO");

            // Counts matching columns in systables and syscolumns for the table {0} and the column
            // {1}, so a positive result means the destination already has that column.
            // checkAddTpServ holds the same text.
            string checkFieldOnDatabase =
                @"SELECT count(systables.tabname) FROM systables,syscolumns WHERE systables.tabid = syscolumns.tabid AND UPPER(systables.tabname) = UPPER('{0}') AND UPPER(syscolumns.colname) = UPPER('{1}')";

            int hasField = 0;

            string checkAddTpServ =
                @"SELECT count(systables.tabname) FROM systables,syscolumns WHERE systables.tabid = syscolumns.tabid AND UPPER(systables.tabname) = UPPER('{0}') AND UPPER(syscolumns.colname) = UPPER('{1}')";

            hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkAddTpServ, tableName, "VPREST_VTPREST")));

            // VPREST_VTPREST is added only when the destination has it, the source lacks it, and
            // the source is neither modelo55 nor STATUS_MDFE. It is removed from the list whenever
            // the destination lacks it, even if the source has it.
            if (hasField > 0 && !fieldsToInsert.Contains("VPREST_VTPREST")
                                 && !modelo55 && !fillInFieldStatusMDFE)
                fieldsToInsert.Add("VPREST_VTPREST");
            else if (hasField == 0 && fieldsToInsert.Contains("VPREST_VTPREST"))
                fieldsToInsert.Remove("VPREST_VTPREST");

            // For modelo55 sources, each column below follows one rule. If the destination has it
            // and the source does not, it is added and its flag makes the row loop fill it from
            // the XML. If the destination lacks it, it is dropped. Otherwise the source value is
            // copied, except for DEST_CNPJ's blank case. Example: a destination with IDE_NATOP and
            // a source without it gets IDE_NATOP read from natOp under ide.
            if (modelo55)
            {
                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "EMIT_XNOME")));

                if (hasField > 0 && !fieldsToInsert.Contains("EMIT_XNOME"))
                {
                    fieldsToInsert.Add("EMIT_XNOME");
                    fillInFieldCTeEmitente = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("EMIT_XNOME"))
                    fieldsToInsert.Remove("EMIT_XNOME");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "IDE_NATOP")));

                if (hasField > 0 && !fieldsToInsert.Contains("IDE_NATOP"))
                {
                    fieldsToInsert.Add("IDE_NATOP");
                    fillInFieldCTeNatOp = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("IDE_NATOP"))
                    fieldsToInsert.Remove("IDE_NATOP");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "DEST_XNOME")));

                if (hasField > 0 && !fieldsToInsert.Contains("DEST_XNOME"))
                {
                    fieldsToInsert.Add("DEST_XNOME");
                    fillInFieldCTeCliente = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("DEST_XNOME"))
                    fieldsToInsert.Remove("DEST_XNOME");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "DEST_CNPJ")));

                if (hasField > 0 && !fieldsToInsert.Contains("DEST_CNPJ"))
                {
                    fieldsToInsert.Add("DEST_CNPJ");
                    fillInCteIdeDest = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("DEST_CNPJ"))
                    fieldsToInsert.Remove("DEST_CNPJ");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "TOTAL_ICMSTOT_IPI")));

                if (hasField > 0 && !fieldsToInsert.Contains("TOTAL_ICMSTOT_IPI"))
                {
                    fieldsToInsert.Add("TOTAL_ICMSTOT_IPI");
                    fillInFieldCNTotalIPI = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("TOTAL_ICMSTOT_IPI"))
                    fieldsToInsert.Remove("TOTAL_ICMSTOT_IPI");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "TOTAL_ICMSTOT_PIS")));

                if (hasField > 0 && !fieldsToInsert.Contains("TOTAL_ICMSTOT_PIS"))
                {
                    fieldsToInsert.Add("TOTAL_ICMSTOT_PIS");
                    fillInFieldCTotalPIS = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("TOTAL_ICMSTOT_PIS"))
                    fieldsToInsert.Remove("TOTAL_ICMSTOT_PIS");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "TOTAL_ICMSTOT_COFINS")));

                if (hasField > 0 && !fieldsToInsert.Contains("TOTAL_ICMSTOT_COFINS"))
                {
                    fieldsToInsert.Add("TOTAL_ICMSTOT_COFINS");
                    fillInFieldCTotalCOFINS = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("TOTAL_ICMSTOT_COFINS"))
                    fieldsToInsert.Remove("TOTAL_ICMSTOT_COFINS");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "TOTAL_ICMSTOT_VNF")));

                if (hasField > 0 && !fieldsToInsert.Contains("TOTAL_ICMSTOT_VNF"))
                {
                    fieldsToInsert.Add("TOTAL_ICMSTOT_VNF");
                    fillInFieldCTotalVNF = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("TOTAL_ICMSTOT_VNF"))
                    fieldsToInsert.Remove("TOTAL_ICMSTOT_VNF");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "TOTAL_ISSQNTOT_VBC")));

                if (hasField > 0 && !fieldsToInsert.Contains("TOTAL_ISSQNTOT_VBC"))
                {
                    fieldsToInsert.Add("TOTAL_ISSQNTOT_VBC");
                    fillInFieldCTotalVBC = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("TOTAL_ISSQNTOT_VBC"))
                    fieldsToInsert.Remove("TOTAL_ISSQNTOT_VBC");



                hasField = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, string.Format(checkFieldOnDatabase, tableName, "COMPRA_XPED")));

                if (hasField > 0 && !fieldsToInsert.Contains("COMPRA_XPED"))
                {
                    fieldsToInsert.Add("COMPRA_XPED");
                    fillInFieldCBuy = true;
                }
                else if (hasField == 0 && fieldsToInsert.Contains("COMPRA_XPED"))
                    fieldsToInsert.Remove("COMPRA_XPED");
            }

            // The INSERT text and its parameter list are built once from fieldsToInsert, and index
            // i of dbParameters is used for fieldsToInsert[i] throughout. The row loop changes
            // only the values and the parameter objects.
            string strInsert = DataBaseHelper.CreateInsertSql(tableName, fieldsToInsert, dbParameters, this.dbProvider.DBParameterPrefix());

            Oblato.Parser.XmlManipulation xmlMan = new Oblato.Parser.XmlManipulation();
            String nfi = null;

            foreach (DataRow row in sourceRegisters.Tables[0].Rows)
            {
                // A stop request returns at once. Rows already inserted stay, and the remaining
                // source rows are left in sourceRegisters.
                if (observer.Stop) return true;

                // The XML is decompressed and stripped of namespaces only on a document's first
                // page, DOCSEQUENCE 1, and nfi keeps it for the pages that follow. Rows must
                // therefore arrive with each document's first page before its other pages.
                // Otherwise a later page uses the previous document's XML, or a null nfi if no
                // first page has been seen yet.
                short sequence = Convert.ToInt16(row["DOCSEQUENCE"].ToString());

                if (sequence == 1)
                {
                    if (modelo55)
                        nfi = uUtil.RemoveNamespaceFromXml(JalvaTec.Util.Compression.DeCompress(row["XML_NFE"].ToString()));
                    else if (fillInFieldStatusMDFE)
                        nfi = uUtil.RemoveNamespaceFromXml(JalvaTec.Util.Compression.DeCompress(row["XML_MDFE"].ToString()));
                    else
                        nfi = uUtil.RemoveNamespaceFromXml(JalvaTec.Util.Compression.DeCompress(row["XML_CTE"].ToString()));
                }

                // Each field takes its value from the first rule below that matches, and a field
                // with no rule copies the source value unchanged. An empty value read from the XML
                // is stored as a database null, except for DEST_CNPJ.
                for (int i = 0; i < fieldsToInsert.Count; i++)
                {
                    string fieldName = fieldsToInsert[i];

                    if (fieldName == "TRANSP_IE" && fillInFieldTransporte) //pode ter CPF, Não permito. Se nulo ent Nulo
                    {
                        string value = xmlMan.TagSeek(nfi, "IE", "transporta");

                        if (string.IsNullOrEmpty(value))
                            dbParameters[i].Value = DBNull.Value;
                        else
                            dbParameters[i].Value = value;
                    }
                    else if (fieldName == "DEST_CPF" && fillInFieldCteDest) //pode ter CPF, Não permito. Se nulo ent Nulo
                    {
                        string value = uUtil.FormatCPF(xmlMan.TagSeek(nfi, "CPF", "dest"));

                        if (string.IsNullOrEmpty(value))
                            dbParameters[i].Value = DBNull.Value;
                        else
                            dbParameters[i].Value = value;
                    }
                    else if (fieldName == "LEGADO")
                    {
                        // LEGADO = 1 marks every row written by this migration, whether or not the
                        // source had the column.
                        dbParameters[i].Value = 1;
                    }
                    else if (compact && (fieldName == "XML_AUT" || fieldName == "XML_CANC" || fieldName == "XML_NFE" || fieldName == "XML_CTE" ||
                        fieldName == "XML_MDFE" || fieldName == "XML_DADOSADIC" || fieldName == "DOC_NFE" || fieldName == "DOC_CTE" || fieldName == "DOC_MDFE" ||
                        fieldName == "EXTRADOCS") && !row.IsNull(fieldName))
                    {
                        // With compact set, the listed text columns are stored compressed as
                        // UTF-8. Source nulls skip this rule and are copied as nulls by the final
                        // branch.
                        dbParameters[i].Value = JalvaTec.Util.Compression.Compress(row[fieldName].ToString(), Encoding.UTF8);
                    }
                    else if (fieldName == "TOTAL_ICMSTOT_VNF" && fillInFieldCTotalVNF)
                    {
                        string value = xmlMan.TagSeek(nfi, "vNF", "ICMSTot");

                        if (string.IsNullOrEmpty(value))
                            dbParameters[i].Value = DBNull.Value;
                        else
                            dbParameters[i].Value = Convert.ToDouble(value);
                    }
                    else if (fieldName == "VPREST_VTPREST")
                    {
                        // Reads each /T(VPREST_VTPREST) /V(value) entry from the DOC_CTE text.
                        // Every match overwrites regSum, so the last entry's value is stored, and
                        // 0 is stored when there is none. Example: "/T(VPREST_VTPREST) /V(250)"
                        // stores 250.
                        Regex rx = new Regex(@"(VPREST_VTPREST\)\s/V\()(?<VALOR>[^\)]*)");
                        MatchCollection matches = rx.Matches(row["DOC_CTE"].ToString());
                        double regSum = 0;

                        foreach (Match match in matches)
                        {
                            regSum = Convert.ToDouble(match.Groups["VALOR"].ToString());
                        }

                        dbParameters[i].Value = regSum;
                    }
                    else if (fieldName == "EMIT_XNOME" && fillInFieldCTeEmitente)
                    {
                        string value = xmlMan.TagSeek(nfi, "xNome", "emit");
                        dbParameters[i].Value = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                    }
                    else if (fieldName == "IDE_NATOP" && fillInFieldCTeNatOp)
                    {
                        string value = xmlMan.TagSeek(nfi, "natOp", "ide");
                        dbParameters[i].Value = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                    }
                    else if (fieldName == "DEST_XNOME" && fillInFieldCTeCliente)
                    {
                        string value = xmlMan.TagSeek(nfi, "xNome", "dest");
                        dbParameters[i].Value = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                    }
                    else if ((fieldName == "DEST_CNPJ" && fillInCteIdeDest) || (fieldName == "DEST_CNPJ" && string.IsNullOrWhiteSpace(row[fieldName].ToString()))) //pode ter CPF, Não permito. Se nulo ent Nulo
                    {
                        // DEST_CNPJ is read from CNPJ under dest when flagged, or when the source
                        // value is blank. An empty result stores "0" instead of a database null.
                        string value = uUtil.FormatCNPJ(xmlMan.TagSeek(nfi, "CNPJ", "dest"));
                        dbParameters[i].Value = string.IsNullOrEmpty(value) ? "0" : value;
                    }
                    else if (fieldName == "TOTAL_ICMSTOT_IPI" && fillInFieldCNTotalIPI)
                    {
                        string value = xmlMan.TagSeek(nfi, "vIPI", "ICMSTot");

                        if (string.IsNullOrEmpty(value))
                            dbParameters[i].Value = DBNull.Value;
                        else
                            dbParameters[i].Value = Convert.ToDouble(value);
                    }
                    else if (fieldName == "TOTAL_ICMSTOT_PIS" && fillInFieldCTotalPIS)
                    {
                        string value = xmlMan.TagSeek(nfi, "vPIS", "ICMSTot");

                        if (string.IsNullOrEmpty(value))
                            dbParameters[i].Value = DBNull.Value;
                        else
                            dbParameters[i].Value = Convert.ToDouble(value);
                    }
                    else if (fieldName == "TOTAL_ICMSTOT_COFINS" && fillInFieldCTotalCOFINS)
                    {
                        string value = xmlMan.TagSeek(nfi, "vCOFINS", "ICMSTot");

                        if (string.IsNullOrEmpty(value))
                            dbParameters[i].Value = DBNull.Value;
                        else
                            dbParameters[i].Value = Convert.ToDouble(value);
                    }
                    else if (fieldName == "TOTAL_ISSQNTOT_VBC" && fillInFieldCTotalVBC)
                    {
                        string value = xmlMan.TagSeek(nfi, "vBC", "ISSQNtot");
                        dbParameters[i].Value = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                    }
                    else if (fieldName == "COMPRA_XPED" && fillInFieldCBuy)
                    {
                        string value = xmlMan.TagSeek(nfi, "xPed", "compra");
                        dbParameters[i].Value = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                    }
                    else if (fieldName == "MASCARAID")
                    {
                        dbParameters[i].Value = row[fieldName].ToString().ToUpper();
                    }
                    else if (fieldName.IsEqualsAny(new string [] 
                    { 
                        "TOTAL_ICMSTOT_VBC", 
                        "TOTAL_ICMSTOT_VBCST",
                        "TOTAL_ICMSTOT_VPROD",
                        "TOTAL_ICMSTOT_VICMS",
                        "TOTAL_ICMSTOT_VST"
                    }))
                        dbParameters[i].Value = Convert.ToDouble(row[fieldName]);
                    else
                        dbParameters[i].Value = row[fieldName];

                    // Each parameter is replaced by a new IfxParameter with the same name, DbType
                    // and value, so the command always receives Informix parameter objects.
                    var nusbia = new IBM.Data.Informix.IfxParameter(dbParameters[i].ParameterName, dbParameters[i].DbType);
                    nusbia.Value = dbParameters[i].Value;
                    dbParameters[i] = nusbia;
                }

                // The insert runs inside dbTransaction, and the serial value read next refers to
                // it because both statements use the same connection.
                DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, strInsert, dbParameters);

                // The new row's OID is the SERIAL8 value this session's insert just generated.
                var oidDest = long.Parse(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, "SELECT DBINFO('serial8') FROM systables WHERE tabid = 1").ToString());

                // The row's events are looked up by the source OID and written with the new OID. A
                // stop reported by that call ends the whole migration with true, before the
                // progress bar advances.
                if (this.MigrateColdEventRegisters(sourceRegistersEvents, tableName, Convert.ToInt64(row["OID"]), oidDest, compact, observer))
                    return true;
                observer.IncrementProgressBarValue();
            }

            // After every row is copied, the source table's rows are cleared. Setting the
            // parameter to null affects only this method's local reference.
            sourceRegisters.Tables[0].Rows.Clear();
            sourceRegisters = null;

            return false;
        }

        /// <summary>
        /// Copies the events whose OID equals sourceId into tableName_EVT, rewriting OID to destId
        /// so they belong to the newly inserted document row, and marks each with LEGADO = 1.
        /// EVENTID is left out, so the destination's SERIAL8 column assigns it. Returns true when
        /// observer.Stop interrupts, and false otherwise, including when no event matches.
        /// </summary>
        public override bool MigrateColdEventRegisters(DataSet sourceRegistersEvents, string tableName, long sourceId, long destId, bool compact, IProgressBarAndLogObserver observer)
        {
            List<string> fieldsToInsert = new List<string>();

            foreach (DataColumn dc in sourceRegistersEvents.Tables[0].Columns)
            {
                if (dc.ColumnName.ToUpper() != "EVENTID" && dc.ColumnName.ToUpper() != "IMPORTED")
                {
                    fieldsToInsert.Add(dc.ColumnName.ToUpper());
                }
            }
            
            if (!fieldsToInsert.Contains("LEGADO"))
                fieldsToInsert.Add("LEGADO");

            // DataTable.Select filters the in-memory event table by an expression. Example:
            // sourceId 40 gives "OID = 40" and returns only that document's events.
            DataRow[] rows = sourceRegistersEvents.Tables[0].Select(string.Format("OID = {0}", sourceId));

            foreach (DataRow row in rows)
            {
                // A fresh parameter list and INSERT text are built for every event row, with
                // parameters in fieldsToInsert order so that dbPars[i] belongs to
                // fieldsToInsert[i].
                DataBaseParameters dbPars = new DataBaseParameters(this.dbProvider);
                string strInsert = DataBaseHelper.CreateInsertSql(tableName + "_EVT", fieldsToInsert, dbPars, this.dbProvider.DBParameterPrefix());

                // The stop check comes after the INSERT text is built but before any value is set,
                // so a stopped run inserts no further event.
                if (observer.Stop) return true;

                for (int i = 0; i < fieldsToInsert.Count; i++)
                {
                    string fieldName = fieldsToInsert[i];

                    // OID takes destId, LEGADO takes 1, and XML_PROCEVENTO is compressed when
                    // compact is set. TPEVENTO and NSEQ are passed as text, and any other column
                    // copies the source value.
                    if (fieldName == "OID")
                    {
                        dbPars[i].Value = destId;
                    }
                    else if (fieldName == "LEGADO")
                    {
                        dbPars[i].Value = 1;
                    }
                    else if (compact && fieldName == "XML_PROCEVENTO")
                    {
                        dbPars[i].Value = JalvaTec.Util.Compression.Compress(row[fieldName].ToString(), Encoding.UTF8);
                    }
                    else if (fieldName.IsEqualsAny(new string [] 
                    { 
                        "TPEVENTO", 
                        "NSEQ"
                    }))
                        dbPars[i].Value = row[fieldName].ToString();
                    else
                        dbPars[i].Value = row[fieldName];

                    var nusbia = new IBM.Data.Informix.IfxParameter(dbPars[i].ParameterName, dbPars[i].DbType);
                    nusbia.Value = dbPars[i].Value;
                    dbPars[i] = nusbia;
                }

                DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, strInsert, dbPars);
            }

            return false;
        }

        /// <summary>
        /// Creates tbRequest, tbRequestInstance and tbRequestDocument with their primary keys and
        /// row locking, inside dbTransaction. The order matters because each foreign key points to
        /// the table created just before it: instance to request, and document to instance. No
        /// existence check is made, so the tables must not exist yet.
        /// </summary>
        public override void CreateFileGeneratorTables()
        {
            string sqlCommand = @"CREATE TABLE tbRequest(
                      requestId SERIAL8 NOT NULL,
                      requestname varchar(100),
                      coldConnectionId int8,
                      requestDate DATETIME YEAR TO FRACTION(5),
                      finishDate DATETIME YEAR TO FRACTION(5),
                      username varchar(50),
                      domain varchar(255),
                      requestStatus SMALLINT,
                      requestData byte in standarddbsblob,
                      requestDistributed SMALLINT
                )";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "ALTER TABLE tbRequest ADD CONSTRAINT PRIMARY KEY (requestId)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "alter table tbRequest modify lock mode (ROW)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = @"CREATE TABLE tbRequestInstance(
                      requestinstanceid SERIAL8 NOT NULL,
                      requestid int8,
                      instanceid int8,
                      filename varchar(255),
                      requestInstanceStatus SMALLINT NOT NULL,
                      requestData byte in standarddbsblob
                )";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "ALTER TABLE tbRequestInstance ADD CONSTRAINT PRIMARY KEY (requestinstanceid)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "ALTER TABLE tbRequestInstance ADD CONSTRAINT FOREIGN KEY (requestid) REFERENCES tbRequest (requestid) CONSTRAINT FK_tbRequestInstance_tbRequest";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "alter table tbRequestInstance modify lock mode (ROW)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = @"CREATE TABLE tbRequestDocument(
                      requestDocumentId SERIAL8 NOT NULL,
                      requestInstanceId int8 NOT NULL,
                      documentData byte in standarddbsblob NOT NULL,
                      documentId int8 NOT NULL,
                      fileName varchar(255) NOT NULL
                )";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "ALTER TABLE tbRequestDocument ADD CONSTRAINT PRIMARY KEY (requestDocumentId)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "ALTER TABLE tbRequestDocument ADD CONSTRAINT FOREIGN KEY (requestInstanceId) REFERENCES tbRequestInstance (requestInstanceId) CONSTRAINT FK_tbRequestDocument_tbRequestInstance";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);

            sqlCommand = "alter table tbRequestDocument modify lock mode (ROW)";
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Loads every page of the document that holds the row with this OID, meaning every row
        /// that shares its IDE_SERIE, its number column and its IDE_ID, in DocSequence order. These
        /// pages carry only MaskId and Content; no layout bytes or fiscal flag are set here.
        /// </summary>
        public override List<DocumentPage> RetrieveAllDocumentPages(long OID, string fdfColumn, string tableName)
        {
            var toReturn = new List<DocumentPage>();

            var documentType = "";

            // The type is read from fdfColumn's text without regard to case and only chooses the
            // number column. Example: DOC_NFE gives IDE_NNF, DOC_CTE gives IDE_NCT, DOC_MDFE gives
            // IDE_NMDF, and any other name falls back to IDE_ID.
            if (fdfColumn.IndexOf("MDFE", StringComparison.OrdinalIgnoreCase) >= 0)
                documentType = "MDFE";
            else if (fdfColumn.IndexOf("NFE", StringComparison.OrdinalIgnoreCase) >= 0)
                documentType = "NFE";
            else if (fdfColumn.IndexOf("CTE", StringComparison.OrdinalIgnoreCase) >= 0)
                documentType = "CTE";
            else
                documentType = "UNKNOWN";

            var fieldNumeroNota = "IDE_ID";

            switch (documentType)
            {
                case "NFE":
                    fieldNumeroNota = "IDE_NNF";
                    break;
                case "CTE":
                    fieldNumeroNota = "IDE_NCT";
                    break;
                case "MDFE":
                    fieldNumeroNota = "IDE_NMDF";
                    break;
                default:
                    fieldNumeroNota = "IDE_ID";
                    break;
            }

            // Each condition compares a column with the same column of the row with this OID, read
            // through a subquery, so the result holds every page of that document, including the
            // row itself. fdfColumn is returned under the alias Content.
            string strQuery = @"
        SELECT " + fdfColumn + @" AS Content, MascaraID
        FROM " + tableName + @"
        WHERE
            IDE_SERIE = (SELECT IDE_SERIE FROM " + tableName + " WHERE OID = " + OID + @") AND
            " + fieldNumeroNota + @" = (SELECT " + fieldNumeroNota + " FROM " + tableName + " WHERE OID = " + OID + @") AND
            IDE_ID = (SELECT IDE_ID FROM " + tableName + " WHERE OID = " + OID + @")
        ORDER BY DocSequence ASC";
            DataSet ds;
            // When the first query throws, the retry drops the IDE_ID condition and matches on
            // series and number only. An exception from the retry reaches the caller.
            try
            {
                ds = DataBaseHelper.ExecuteDataSetWithExtendedBuffer(this.dbConnection, this.dbTransaction, CommandType.Text,
                    strQuery, null, this.dbProvider, 0);
            }
            catch
            {
                //CTE de Entrada não tem IDE_ID como coluna
                var strQuery2 = @"
            SELECT " + fdfColumn + @" AS Content, MascaraID
            FROM " + tableName + @"
            WHERE
                IDE_SERIE = (SELECT IDE_SERIE FROM " + tableName + " WHERE OID = " + OID + @") AND
                " + fieldNumeroNota + @" = (SELECT " + fieldNumeroNota + " FROM " + tableName + " WHERE OID = " + OID + @")
            ORDER BY DocSequence ASC";
                ds = DataBaseHelper.ExecuteDataSetWithExtendedBuffer(this.dbConnection, this.dbTransaction, CommandType.Text,
                    strQuery2, null, this.dbProvider, 0);
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                var page = new DocumentPage();
                page.MaskId = dr["MascaraID"].ToString();
                page.Content = dr["Content"].ToString();
                toReturn.Add(page);
            }

            return toReturn;
        }

        /// <summary>
        /// Returns true when a connection with an ID other than coldId already has a metadata file
        /// whose name equals metadataName, ignoring case. Every TBCOLDCONNECTION row is loaded and
        /// its metadata parsed, and the loop stops at the first clash. Passing a connection's own
        /// ID lets that connection keep its current name.
        /// </summary>
        public override bool CheckIfExistMetadaName(string metadataName, int coldId)
        {
            string strQuery = @"SELECT METADATAFILE, ID FROM TBCOLDCONNECTION";

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, strQuery);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                var coldMetadataVO = new ColdMetadataVO();
                coldMetadataVO.LoadFields(dr["METADATAFILE"].ToString(), false);
                var id = Convert.ToInt32(dr["ID"].ToString());
                if (coldMetadataVO.name.ToLower() == metadataName.ToLower() && id != coldId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only ifxDataType is used here; sqlDataType and oraDataType play no part in this
        /// statement. Example: NFE, LEGADO and SMALLINT give "ALTER TABLE NFE ADD LEGADO
        /// SMALLINT;".
        /// </summary>
        public override void AddColumn(string tableName, string columnName, string sqlDataType, string oraDataType, string ifxDataType)
        {
            string strQuery = "ALTER TABLE " + tableName +
                               " ADD " + columnName + " " + ifxDataType + ";";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, strQuery);
        }

        /// <summary>
        /// Drops the column inside dbTransaction. Example: NFE and LEGADO give "ALTER TABLE NFE
        /// DROP LEGADO;".
        /// </summary>
        public override void DropColumn(string tableName, string columnName)
        {
            string strQuery = "ALTER TABLE " + tableName +
                               " DROP " + columnName + ";";

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, strQuery);
        }

        /// <summary>
        /// Obtem uma lista das solicitações que tem somente um e-mail destino
        /// e não foram notificadas.
        /// </summary>
        public override List<ColdRequestVO> FindAllNotSendedEmailRequests()
        {            
            // Selects finished requests that have at least one finished instance and no instance
            // still processing or created, in REQUESTID order. The NOT IN subquery is what
            // excludes requests with work outstanding.
            string strQuery = @"SELECT REQUESTID, REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED
                            FROM TBREQUEST
                            WHERE REQUESTSTATUS = {0}
                                AND REQUESTID IN (SELECT DISTINCT REQUESTID FROM TBREQUESTINSTANCE WHERE REQUESTINSTANCESTATUS = {1})
                                AND REQUESTID NOT IN (SELECT DISTINCT REQUESTID FROM TBREQUESTINSTANCE WHERE REQUESTINSTANCESTATUS IN ({2}, {3}))
                            ORDER BY REQUESTID";
            // The status enums are written into the SQL as numbers. GetHashCode of an int returns
            // the int itself, so each placeholder receives the enum's numeric value.
            strQuery = string.Format(strQuery,
                ((int)RequestStatus.Finished).GetHashCode(),
                ((int)RequestInstanceStatus.Finished).GetHashCode(),
                ((int)RequestInstanceStatus.Processing).GetHashCode(),
                ((int)RequestInstanceStatus.Created).GetHashCode());

            DataSet resultDS = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, strQuery, this.dbProvider);
            List<ColdRequestVO> resultVO = new List<ColdRequestVO>();

            // Each row becomes a ColdRequestVO through FillColdRequestVO, and the list keeps the
            // query's order.
            foreach (DataRow row in resultDS.Tables[0].Rows)
            {
                resultVO.Add(this.FillColdRequestVO(row));
            }

            return resultVO;
        }
    }
}
