/*
 * Turns search-form request values into QueryItemVO filters for cold-stored NFe, CTe, MDFe and
 * related documents, checks them, runs paged searches and pulls extra XML columns and fragments
 * for display. Combo, range and status values become filters. ValidateSearchArguments then applies
 * the per-kind rules, using ValidateDateRange for date pairs. GetSearchResults reads the filters
 * saved in session under SessionKeys.QueryArguments. It turns STATUSNFE markers into a
 * manifestation filter and asks IColdService for one page plus a total, which it stores in
 * _recordsCount. The remaining helpers map the metadata SpecialKind to column names, normalise
 * version strings and cut the cancellation block out of a stored document XML.
 */
using JalvaTec.Core;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Cria o filtro para campos do tipo combo
        /// </summary>
        /// <param name="field">Campo de metadado da busca</param>
        /// <returns></returns>
        private QueryItemVO CreateQueryItemForComboTemplate(SearchFieldVO field)
        {
            // The raw value is posted under the search field's logical name, not its database
            // column.
            var fieldValue = this.Request.Params[field.name]; ;
            var filter = new QueryItemVO();

            if (fieldValue.Equals("TODOS", StringComparison.OrdinalIgnoreCase))
            {
                //retorna filtro sem valores
                return filter;
            }

            filter.FieldName = field.databaseName;
            filter.OperationString = "=";

            // An empty value keeps the column and "=" but leaves QueryValue unset. For numeric
            // fields, dots and commas are stripped before SomeNumeric, so "1.234,5" reaches it as
            // "12345".
            if (!string.IsNullOrEmpty(fieldValue))
            {
                filter.QueryValue = field.type == FieldType.NUMERIC ? SomeNumeric(fieldValue.Replace(".", "").Replace(",", "")) : fieldValue;
            }

            return filter;
        }

        private List<QueryItemVO> CreateQueryItemsForRangeTemplate(SearchFieldVO field)
        {
            // The cast fails for any template other than RangeTemplateVO, so only range fields may
            // be passed here.
            var fieldTemplate = (RangeTemplateVO)field.template;

            var filters = new List<QueryItemVO>();

            var itemFromFilter = new QueryItemVO();
            var itemToFilter = new QueryItemVO();

            // A date range yields zero items or exactly the two bounds below. Non-date ranges can
            // yield zero, one or two items.
            if (field.type == FieldType.DATETIME || field.type == FieldType.DATE)
            {
                DateTime from, to;
                try
                {
                    // Both bounds arrive as separate request parameters, named by the field name
                    // plus the _FROM and _TO suffixes.
                    var x_FROM = Request.Params[field.name + "_FROM"];
                    var x_TO = Request.Params[field.name + "_TO"];

                    var fromStringIsWhite = String.IsNullOrWhiteSpace(x_FROM);
                    var toStringIsWhite = String.IsNullOrWhiteSpace(x_TO);

                    // For fields that Helper.IsDateTimeNullable accepts, filling only one bound is
                    // an error. For other date fields, a single blank bound simply drops the
                    // filter through the else branch below.
                    if (Helper.IsDateTimeNullable(field.name))
                    {
                        if ((fromStringIsWhite && !toStringIsWhite) || (!fromStringIsWhite && toStringIsWhite))
                            throw new BusinessException("Intervalo das datas do campo " + field.description + " devem ser informadas em conjunto ou não serem informadas");
                    }

                    // Only when both bounds are filled are they parsed with Convert.ToDateTime,
                    // which follows the current culture. Any parse failure lands in the generic
                    // catch.
                    if (!fromStringIsWhite && !toStringIsWhite)
                    {
                        from = Convert.ToDateTime(Request.Params[field.name + "_FROM"]);
                        to = Convert.ToDateTime(Request.Params[field.name + "_TO"]);
                    }
                    else
                        return new List<QueryItemVO>();
                }
                catch (BusinessException)
                {
                    // The mismatch message is rethrown as is; without this clause the generic
                    // catch would replace it with the format message.
                    throw;
                }
                catch
                {
                    throw new BusinessException("Data com formato inválido");
                }

                itemFromFilter.FieldName = field.databaseName;
                itemFromFilter.OperationString = ">=";
                // Bounds earlier than 50 years before now are raised to exactly that point, so a
                // start 80 years back becomes now minus 50 years. Both bounds are sent as text in
                // ColdMetadataConstants.DefaultDateTimeFormat.
                itemFromFilter.QueryValue = from < System.DateTime.Now.AddYears(-50) ? System.DateTime.Now.AddYears(-50).ToString(ColdMetadataConstants.DefaultDateTimeFormat) : from.ToString(ColdMetadataConstants.DefaultDateTimeFormat);

                itemToFilter.FieldName = field.databaseName;
                itemToFilter.OperationString = "<=";
                // The same 50-year floor applies to the upper bound, so a range lying wholly in
                // the far past collapses to a single instant.
                itemToFilter.QueryValue = to < System.DateTime.Now.AddYears(-50) ? System.DateTime.Now.AddYears(-50).ToString(ColdMetadataConstants.DefaultDateTimeFormat) : to.ToString(ColdMetadataConstants.DefaultDateTimeFormat);
            }
            else
            {

                // Non-date bounds are copied as raw request text, with no parsing or clamping.
                itemFromFilter.FieldName = field.databaseName;
                itemFromFilter.OperationString = ">=";
                itemFromFilter.QueryValue = this.Request.Params[field.name + "_FROM"];

                itemToFilter.FieldName = field.databaseName;
                itemToFilter.OperationString = "<=";
                itemToFilter.QueryValue = this.Request.Params[field.name + "_TO"];
            }


            // When the template allows it, user-chosen operators from the _FROM_OP and _TO_OP
            // parameters replace the default >= and <=.
            if (fieldTemplate.operationField)
            {
                itemFromFilter.OperationString = this.Request.Params[field.name + "_FROM_OP"];
                itemToFilter.OperationString = this.Request.Params[field.name + "_TO_OP"]; ;
            }

            // Each bound is kept only if it is non-blank. Numeric bounds lose dots and commas, so
            // "1.000" is sent as "1000".
            if (itemFromFilter.QueryValue.Trim() != "")
            {
                if (field.type == FieldType.NUMERIC)
                    itemFromFilter.QueryValue = itemFromFilter.QueryValue.Replace(".", "").Replace(",", "");
                filters.Add(itemFromFilter);
            }

            if (itemToFilter.QueryValue.Trim() != "")
            {
                if (field.type == FieldType.NUMERIC)
                    itemToFilter.QueryValue = itemToFilter.QueryValue.Replace(".", "").Replace(",", "");
                filters.Add(itemToFilter);
            }

            return filters;
        }

        /// <summary>
        /// The column comes from the SpecialKind, and vl is sent as its decimal text. The matching
        /// field VO is left in session under ColdFieldVOStatusDoc for later steps.
        /// </summary>
        private QueryItemVO CreateQueryItemForStatusDocument(ColdMetadataVO metadata, int vl)
        {
            var filter = new QueryItemVO();

            var colName = GetColumnName(metadata);

            var coldfieldVo = metadata.FindFieldByDatabaseName(colName);

            Session["ColdFieldVOStatusDoc"] = coldfieldVo;

            filter.FieldName = colName;
            filter.OperationString = "=";
            filter.QueryValue = vl.ToString();

            return filter;
        }

        /// <summary>
        /// EfdReinf and DCTe share the CTe status column. Any other kind yields an empty column
        /// name.
        /// </summary>
        private string GetColumnName(ColdMetadataVO metadata)
        {
            string databaseName = string.Empty;

            switch (metadata.SpecialKind)
            {
                case SpecialMetadataKind.NFe:
                    databaseName = "STATUSNFE";
                    break;
                case SpecialMetadataKind.CTe:
                    databaseName = "STATUS_CTE";
                    break;
                case SpecialMetadataKind.MDFe:
                    databaseName = "STATUS_MDFE";
                    break;
                case SpecialMetadataKind.EfdReinf:
                    databaseName = "STATUS_CTE";
                    break;
                case SpecialMetadataKind.DCTe:
                    databaseName = "STATUS_CTE";
                    break;
                default:
                    //Códigos do metadado inválidos
                    break;
            }

            return databaseName;
        }

        /// <summary>
        /// Returns true or throws BusinessException; it never returns false. An empty list is
        /// rejected first, and metadata with SpecialKind None skips every other rule.
        /// </summary>
        private bool ValidateSearchArguments(List<QueryItemVO> arguments)
        {
            if (arguments.Count == 0)
                throw new BusinessException("Atenção: Não é possível pesquisar sem informar algum valor para o filtro.");

            bool serieFiltered = false;

            ColdMetadataVO md = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            if (md.SpecialKind == SpecialMetadataKind.None)
                return true;

            // Special-kind metadata must define a field named IDE_SERIE; its database column is
            // compared case-insensitively below.
            var serieFieldName = md.findFieldByName("IDE_SERIE").databaseName.ToUpper();

            // The loop stops at the first series argument, so any arguments after it in the list
            // skip the checks below.
            foreach (var argument in arguments)
            {
                if (argument.FieldName.ToUpper() == serieFieldName)
                {
                    serieFiltered = true;
                    break;
                }

                // The cleaned value decides the CNPJ length rule. For example, a value that cleans
                // to 11 characters fails, while one of 8 or 14 passes.
                var valorLimpo = argument.QueryValue.OnlyAlphanumerics();

                if (argument.FieldName.ToUpper().IsIn("EMIT_CNPJ", "DEST_CNPJ", "REM_CNPJ",
                                        "EXPED_CNPJ", "RECEB_CNPJ", "TOMADOR_CNPJ",
                                        "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ") && valorLimpo.Length != 8 && valorLimpo.Length != 14)
                {
                    string fieldName = string.Empty;
                    // This maps the column to a readable label for the error message only; the
                    // check itself happened above.
                    switch (argument.FieldName.ToUpper())
                    {
                        case "EMIT_CNPJ":
                            fieldName = "CNPJ do Emitente";
                            break;
                        case "DEST_CNPJ":
                            fieldName = "CNPJ do Destinat" + "\u00E1" + "rio";
                            break;
                        case "REM_CNPJ":
                            fieldName = "CNPJ do Remetente";
                            break;
                        case "EXPED_CNPJ":
                            fieldName = "CNPJ do Expedidor";
                            break;
                        case "RECEB_CNPJ":
                            fieldName = "CNPJ do Recebedor";
                            break;
                        case "TOMADOR_CNPJ":
                            fieldName = "CNPJ do Tomador";
                            break;
                        case "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ":
                            fieldName = "CNPJ do Propriet\u00E1rio do ve\u00EDculo";
                            break;
                    }

                    throw new BusinessException(string.Format("Atenção: O campo {0} deve possuir 8 ou 14 dígitos.", fieldName));
                }

                if (argument.FieldName.ToUpper().IsIn("IDE_ID"))
                {
                    // IDs may be separated by newlines or semicolons. For example, "A;\nB; "
                    // becomes "A;;B; " and ends as ["A","B"] once trimmed and stripped of blanks.
                    List<string> lstIdLimpo = argument.QueryValue.Replace('\n', ';')
                                                                  .Split(';')
                                                                  .Select(x => x.Trim())
                                                                  .Where(x => !string.IsNullOrWhiteSpace(x))
                                                                  .ToList();

                    string chavesIncorretas = string.Empty;

                    foreach (var key in lstIdLimpo)
                    {
                        string keyTratada = key?.Trim();

                        if (!string.IsNullOrWhiteSpace(keyTratada))
                        {
                            // After RemoveDocumentKeyPrefix, each key must be exactly 44
                            // characters. All offending keys are collected so that one message
                            // lists them all.
                            if (keyTratada.RemoveDocumentKeyPrefix().Length != 44)
                            {
                                // In this verbatim string the separator is the two characters
                                // backslash and n, not a real line break.
                                chavesIncorretas += string.Format(@"\n{0}", key);
                                continue;
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(chavesIncorretas))
                        throw new BusinessException(string.Format(@"Atenção: Existem chaves que possuem total de dígitos numéricos diferente de 44. São as Chaves: {0}", chavesIncorretas));

                    // The blanks were already removed, so this count equals the list size. The
                    // 100-key cap is checked only after every key has passed the length rule.
                    var countIds = lstIdLimpo.Count(k => !string.IsNullOrWhiteSpace(k.ToString()));
                    if (countIds > 100)
                        throw new BusinessException("Atenção: É permitido informar no máximo 100 chaves para consulta.");
                }

                // The date check runs once per matching argument, so a from/to pair is validated
                // twice, each time against the whole list.
                if (argument.FieldName.ToUpper().IsIn("IDE_DEMI", "IDE_DHEMI", "LASTINTERACTION"))
                {
                    this.ValidateDateRange(arguments, argument.FieldName.ToUpper());
                }
            }

            // A series filter on its own is refused, but the same filter combined with any other
            // argument is allowed.
            if (serieFiltered && arguments.Count == 1)
                throw new BusinessException("Atenção: O campo série não pode ser o único filtro da pesquisa. Informe o valor para mais um campo");

            return true;
        }

        /// <summary>
        /// The pair is located by the exact operators &gt;= and &lt;=, so bounds whose operators
        /// were overridden are not found and count as missing. The field name is compared
        /// case-insensitively, and the first match wins.
        /// </summary>
        private void ValidateDateRange(List<QueryItemVO> arguments, string itemName)
        {
            string fieldName = string.Empty;
            switch (itemName.ToUpper())
            {
                case "IDE_DEMI":
                case "IDE_DHEMI":
                    fieldName = @"Data de emissão";
                    break;
                case "LASTINTERACTION":
                    fieldName = @"Última iteração";
                    break;
            }

            var FROMitem = arguments.FirstOrDefault(x => x.FieldName.ToUpper().Equals(itemName.ToUpper()) && x.OperationString.Equals(">="));
            var TOitem = arguments.FirstOrDefault(x => x.FieldName.ToUpper().Equals(itemName.ToUpper()) && x.OperationString.Equals("<="));

            if (FROMitem == null || TOitem == null)
                throw new BusinessException(@"Atenção: Intervalo inválido para a busca pelo campo """ + fieldName + @"""");

            // Both values are parsed in the current culture from the text built in
            // CreateQueryItemsForRangeTemplate. Equal bounds pass; only a start after the end is
            // rejected.
            var from = Convert.ToDateTime(FROMitem.QueryValue);
            var to = Convert.ToDateTime(TOitem.QueryValue);

            if (from > to)
                throw new BusinessException(@"Atenção: O valor final do campo """ + fieldName + @""" deve ser maior ou igual ao seu valor inicial");
        }

        /// <summary>
        /// Loads the extra columns of the single record identified by oid. The base list gains
        /// kind-specific columns; for NFe it ends "...,XML_DADOSADIC,STATUSNFE,XML_NFE".
        /// </summary>
        private DataTable GetSearchResults(ColdMetadataVO metadata, Int64 oid)
        {
            var conn = StoreContext.GetColdConnection(this, metadata.name);
            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = conn;

            string fieldsToRetieveAddons = "OID,XML_AUT,XML_CANC,IDE_ID_RELATED,XML_DADOSADIC";

            switch (metadata.SpecialKind)
            {
                case SpecialMetadataKind.NFe:
                    fieldsToRetieveAddons += ",STATUSNFE,XML_NFE";
                    break;
                case SpecialMetadataKind.CTe:
                    fieldsToRetieveAddons += ",STATUS_CTE,XML_CTE,IDE_ID_ANNULMENT,IDE_ID_SUBSTITUTE";
                    break;
                case SpecialMetadataKind.MDFe:
                    fieldsToRetieveAddons += ",STATUS_MDFE,XML_MDFE";
                    break;
                case SpecialMetadataKind.EfdReinf:
                    fieldsToRetieveAddons += ",STATUS_CTE,XML_CTE";
                    break;
                case SpecialMetadataKind.DCTe:
                    fieldsToRetieveAddons += ",STATUS_CTE,XML_CTE";
                    break;
            }
            // Only the first table of the returned set is used. Helper.AdjustXmlDocuments then
            // processes it before it is returned.
            DataTable dt = coldService.GetExtraFields(oid, fieldsToRetieveAddons, coldService.ConnectionData.Tablename).Tables[0];

            Helper.AdjustXmlDocuments(dt);

            return dt;
        }

        /// <summary>
        /// Looks up records by primary key, always page 1 with 10 rows and no client sort.
        /// </summary>
        private DataTable GetSearchResults(List<long> Ids)
        {
            return GetSearchResults(1, 10, Ids, string.Empty, string.Empty);
        }
        /// <summary>
        /// Runs a criteria search, because the empty ID list selects the criteria branch in the
        /// main overload.
        /// </summary>
        private DataTable GetSearchResults(int page, string sortDescriptor, string sortDirection)
        {
            return GetSearchResults(page, 10, new List<long>(), sortDescriptor, sortDirection);
        }

        /// <summary>
        /// Returns null when permissions deny access and an empty DataTable when nothing matches,
        /// so callers must handle both. Otherwise it returns one page and sets _recordsCount to the
        /// total.
        /// </summary>
        private DataTable GetSearchResults(int page, int count, List<Int64> Ids, string sortDescriptor, string sortDirection)
        {
            List<QueryItemVO> args = (List<QueryItemVO>)StoreContext.GetFromSession(this, SessionKeys.QueryArguments);
            var queryArguments2 = new List<QueryItemVO>();
            var queryArguments = new List<QueryItemVO>();

            ColdMetadataVO metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO conn = StoreContext.GetColdConnection(this, metadata.name);

            var permFilter = StoreContext.GetPermissionFilter(this, metadata.oid);
            // When the metadata restricts fields but the user has no permission filter, no query
            // is run at all.
            if (metadata.GetAllowebleFieldList().Count > 0 && permFilter.Count == 0)
                return null;

            // A STATUSNFE argument of "1" or "2" becomes a manifestation filter instead of a
            // column criterion. Other STATUSNFE values pass through unchanged.
            ManifestationDocumentFilter filter = ManifestationDocumentFilter.None;

            if (args != null)
            {
                foreach (QueryItemVO arg in args)
                {
                    if (arg.FieldName.ToUpper().IsIn("STATUSNFE") && arg.QueryValue == "1")
                    {
                        filter = ManifestationDocumentFilter.With;
                        continue;
                    }
                    else if (arg.FieldName.ToUpper().IsIn("STATUSNFE") && arg.QueryValue == "2")
                    {
                        filter = ManifestationDocumentFilter.Without;
                        continue;
                    }
                    else if (arg.QueryValue != "___.___.___-__" && arg.QueryValue != "__.___.___/____-__")
                    {
                        queryArguments2.Add(new QueryItemVO(arg.FieldName, arg.OperationString, arg.QueryValue));
                        queryArguments.Add(new QueryItemVO(arg.FieldName, arg.OperationString, arg.QueryValue));
                    }
                }
            }

            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = conn;

            var primaryKeyFieldName = "OID";
            string orderBy = primaryKeyFieldName;

            // The order column is chosen in steps: OID by default, then the metadata's order
            // attribute, then the client sort if IsSortableColumn and IsSortDirection both accept
            // it.
            var orderAttribute = metadata.AdditionalAttributes[ColdMetadataVO.OrderByAttributeName];
            if (!String.IsNullOrEmpty(orderAttribute))
                orderBy = orderAttribute;

            if (!String.IsNullOrEmpty(sortDescriptor) && IsSortableColumn(metadata, sortDescriptor, primaryKeyFieldName) && IsSortDirection(sortDirection))
                orderBy = sortDescriptor + sortDirection;

            var ds = new DataSet();                                    //Uso esse dataset pois estou usando Oid como chave primária no dataset

            try
            {
                // With no IDs, the page and the total come from the criteria. With IDs, the rows
                // are fetched by key and the total is just the number of IDs.
                if (Ids.Count == 0)
                {
                    ds = coldService.Retrieve(queryArguments, permFilter, conn.Tablename, metadata, primaryKeyFieldName, orderBy, page, count, filter);
                    Helper.AdjustXmlDocuments(ds.Tables[0]);
                    _recordsCount = coldService.RetrieveCount(queryArguments2, permFilter, coldService.ConnectionData.Tablename, metadata, filter);
                }
                else
                {
                    ds = coldService.Retrieve(conn.Tablename, primaryKeyFieldName, Ids, orderBy, page, count, filter);
                    Helper.AdjustXmlDocuments(ds.Tables[0]);
                    _recordsCount = Ids.Count;
                }
            }
            catch (DataBaseConnectionCoreException dbCex)
            {
                // Every failure is written to the event log and then rethrown as the same
                // unavailable-server BusinessException. The "\\n" in the message is a literal
                // backslash and n.
                uUtil.WriteExceptionOnEventViewer(dbCex, "JalvaTec e-ColdWeb");
                throw new BusinessException("Não foi possível realizar a pesquisa.\\nO servidor de banco de dados encontra-se indisponível.");
            }
            catch (ExecuteCommandException exCex)
            {
                uUtil.WriteExceptionOnEventViewer(exCex, "JalvaTec e-ColdWeb");
                throw new BusinessException("Não foi possível realizar a pesquisa.\\nO servidor de banco de dados encontra-se indisponível.");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                throw new BusinessException("Não foi possível realizar a pesquisa.\\nO servidor de banco de dados encontra-se indisponível.");
            }

            // No table or no rows gives a new DataTable with no columns, not the empty result
            // table.
            if (ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
                return new DataTable();

            // The first column, OID as noted above, becomes the key so that rows can be found by
            // OID with Rows.Find.
            ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns[0] };

            return ds.Tables[0];
        }

        /// <summary>
        /// The primary key name matches case-insensitively. Any other column must be a known field,
        /// either by database name or by logical name.
        /// </summary>
        private static bool IsSortableColumn(ColdMetadataVO metadata, string column, string primaryKeyFieldName)
        {
            if (column.Equals(primaryKeyFieldName, StringComparison.OrdinalIgnoreCase))
                return true;

            return metadata.FindFieldByDatabaseName(column) != null || metadata.findFieldByName(column) != null;
        }

        /// <summary>
        /// A null or blank direction is accepted and leaves the order to the column alone. ASC and
        /// DESC are accepted in any case once trimmed.
        /// </summary>
        private static bool IsSortDirection(string sortDirection)
        {
            var direction = (sortDirection ?? string.Empty).Trim();
            return direction.Length == 0
                || direction.Equals("ASC", StringComparison.OrdinalIgnoreCase)
                || direction.Equals("DESC", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only visible fields with string, range or combo templates are added to _searchFields.
        /// </summary>
        private void AddSearchFieldToLayout(SearchFieldVO field)
        {
            //apenas campos visiveis de texto, data ou select entram no layout
            if (field.visible && (field.template is StringTemplateVO || field.template is RangeTemplateVO || field.template is ComboTemplateVO))
            {
                _searchFields.Add(field);
            }
        }

        /// <summary>
        /// The metadata attribute holds a logical field name, which is resolved to its database
        /// column.
        /// </summary>
        private string GetStatusFieldName(ColdMetadataVO metadata)
        {
            var columnName = metadata.AdditionalAttributes["statusfield"];
            var coldFieldVo = metadata.findFieldByName(columnName);
            return coldFieldVo.databaseName;
        }


        private string GetXmlFieldAuthorization(ColdMetadataVO metadata)
        {
            var columnName = metadata.AdditionalAttributes["authorizationfield"];
            var coldFieldVo = metadata.findFieldByName(columnName);
            return coldFieldVo.databaseName;
        }

        private string GetXmlFieldCancel(ColdMetadataVO metadata)
        {
            var columnName = metadata.AdditionalAttributes["cancelfield"];
            var coldFieldVo = metadata.findFieldByName(columnName);
            return coldFieldVo.databaseName;
        }

        /// <summary>
        /// NFe reads nfefield, and CTe, DCTe and EfdReinf all read ctefield. Every other kind, None
        /// included, falls through to mdfefield.
        /// </summary>
        private string GetXmlFieldName(ColdMetadataVO metadata)
        {
            string nomeColuna;
            if (metadata.SpecialKind == SpecialMetadataKind.NFe)
                nomeColuna = metadata.AdditionalAttributes["nfefield"];
            else if (metadata.SpecialKind == SpecialMetadataKind.CTe)
                nomeColuna = metadata.AdditionalAttributes["ctefield"];
            else if (metadata.SpecialKind == SpecialMetadataKind.DCTe)
                nomeColuna = metadata.AdditionalAttributes["ctefield"];
            else if (metadata.SpecialKind == SpecialMetadataKind.EfdReinf)
                nomeColuna = metadata.AdditionalAttributes["ctefield"];
            else
                nomeColuna = metadata.AdditionalAttributes["mdfefield"];

            var coldFieldVo = metadata.findFieldByName(nomeColuna);
            return coldFieldVo.databaseName;
        }

        private string GetAdditionalDataFieldName(ColdMetadataVO metadata)
        {
            var columnName = metadata.AdditionalAttributes["additionaldatafield"];
            var coldFieldVo = metadata.findFieldByName(columnName);
            return coldFieldVo.databaseName;
        }

        /// <summary>
        /// Reads the versao attribute of infTag. The match is case-sensitive: "infCte" uses the CTe
        /// rules, "infNfe" the NFe rules, and any other tag the MDFe rules.
        /// </summary>
        private string GetDocumentVersion(string xml, string infTag)
        {
            var manip = new XmlManipulation();
            var result = manip.TagSeekAttribute(xml, infTag, "versao");

            return infTag == "infCte" ? GetCTeDocumentStyleVersion(result) : infTag == "infNfe" ? GetNFeDocumentStyleVersion(result) : GetMDFeDocumentStyleVersion(result);
        }

        private string GetCTeDocumentStyleVersion(string docVersion)
        {
            double version = 0.0;

            try
            {
                docVersion = docVersion.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                version = Convert.ToDouble(docVersion);
                if (version < 1.02)
                    return "1.02";
            }
            catch
            {
                return "";
            }
            return docVersion.Replace(",", ".");
        }

        /// <summary>
        /// Works like the CTe version, but with a floor of "1.10"; for example, "1.00" becomes
        /// "1.10" and failures give an empty string.
        /// </summary>
        private string GetNFeDocumentStyleVersion(string docVersion)
        {
            double version = 0.0;

            try
            {
                docVersion = docVersion.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                version = Convert.ToDouble(docVersion);
                if (version < 1.10)
                    return "1.10";
            }
            catch
            {
                return string.Empty;
            }
            return docVersion.Replace(",", ".");
        }

        /// <summary>
        /// Works like the CTe version, but with a floor of "1.00", so only versions below 1.00 are
        /// raised.
        /// </summary>
        private string GetMDFeDocumentStyleVersion(string docVersion)
        {
            double version = 0.0;

            try
            {
                docVersion = docVersion.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                version = Convert.ToDouble(docVersion);
                if (version < 1.00)
                    return "1.00";
            }
            catch
            {
                return string.Empty;
            }
            return docVersion.Replace(",", ".");
        }

        /// <summary>
        /// Only direct children of the root are scanned, and only the first dEmi is rewritten as a
        /// short date in the current culture. The whole document is returned serialised again.
        /// </summary>
        private string FormatDate(string nfeXml)
        {
            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(nfeXml);

            XmlNode root = docXml.DocumentElement;
            XmlNodeList nodes = root.ChildNodes;

            foreach (XmlNode node in nodes)
            {
                if (node.Name == "dEmi")
                {
                    //tag format to show in the front
                    node.InnerText = Convert.ToDateTime(node.InnerText).ToShortDateString();
                    break;
                }
            }
            return docXml.OuterXml;
        }

        /// <summary>
        /// Returns an empty string when the XML lacks the kind's cancellation tag or any infCanc
        /// text.
        /// </summary>
        private string GetInfCanc(string xml, SpecialMetadataKind kind)
        {
            var retCancTag = string.Empty;

            switch (kind)
            {
                case SpecialMetadataKind.NFe:
                    retCancTag = "retCancNFe";
                    break;
                case SpecialMetadataKind.CTe:
                    retCancTag = "retCancCTe";
                    break;
                case SpecialMetadataKind.MDFe:
                    retCancTag = "retCancMDFe";
                    break;
                case SpecialMetadataKind.EfdReinf:
                    retCancTag = "retCancCTe";
                    break;
                case SpecialMetadataKind.DCTe:
                    retCancTag = "retCancCTe";
                    break;
            }
            //constrói xml apenas com a parte do "retCanctag"
            if (!xml.Contains(retCancTag) || !xml.Contains("infCanc")) return string.Empty;
            // Extraction runs in two stages: first the cancellation element is isolated, then the
            // infCanc block is taken from inside that result.
            var content = new XmlManipulation();
            content.ExecuteXMLReader(xml, retCancTag, retCancTag, true);

            var retCancXml = content.XMLResult;
            var content2 = new XmlManipulation();
            content2.ExecuteXMLReader(retCancXml, "infCanc", "infCanc", true);

            return content2.XMLResult;
        }
    }
}
