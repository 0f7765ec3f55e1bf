/*
 * Reads fiscal document data from Cold document tables: request lists filtered by user
 * permissions, rendered pages with their layout bytes, and stored XML. The two permission builders
 * turn ColdPermission lists into a parenthesized SQL WHERE fragment. Each value they use goes into
 * a caller-supplied DataBaseParameters as a suffixed parameter, and they return "*" when a
 * permission grants every value. The page readers select rows ordered by DocSequence and cache
 * layout bytes per mask id through the virtual RetrieveLayoutFile. They also pull QR codes and
 * logos out of decompressed XML columns. All queries use the shared dbConnection, dbTransaction
 * and dbProvider, and several members throw until a derived class overrides them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Cache.Logos;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
	public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO, IDatabaseDAO
	{
		/// <summary>
		/// Returns null in two cases: a non-null but empty permission list while the metadata has
		/// allowed fields, or a query that finds no rows. Each result row is read by position, so
		/// the formatted SQL must select OID, status and linked-server name in that order.
		/// </summary>
		public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string secondTableFullName, AccessTypeEnum type)
		{
			// The count is passed to BuildColdQueryWhereClause and is also used to decide whether
			// an empty permission list denies everything.
			var allowedFields = (short)metadata.GetAllowebleFieldList().Count;
			// A null permissionFilter means no permission filtering at all, while an empty list
			// means the user was granted nothing.
			if (permissionFilter != null)
				if (allowedFields > 0 && permissionFilter.Count == 0)
					return null;

			// Takes the first status column that the metadata defines, checking STATUSNFE and then
			// STATUS_CTE; STATUS_MDFE is used as the fallback without a lookup.
			string statusFieldName = metadata.FindFieldByDatabaseName("STATUSNFE") != null ? "STATUSNFE" :
							  metadata.FindFieldByDatabaseName("STATUS_CTE") != null ? "STATUS_CTE" : "STATUS_MDFE";

			// One collection is shared by the permission filter and the full WHERE builder, so
			// every placeholder in the final SQL has its parameter here.
			DataBaseParameters databaseParameters = new DataBaseParameters();

			var permissionWhereClause = String.Empty;
			if (permissionFilter != null)
				permissionWhereClause = this.BuildUserPermissionFilter(permissionFilter, metadata, databaseParameters, type);

			string completeWhereClause = this.BuildColdQueryWhereClause(parameters, databaseParameters, permissionWhereClause, metadata, allowedFields);
			// Placeholders: {0} status column, {1} document table, {2} the WHERE keyword or
			// nothing, {3} the clause, {4} the second table; an empty clause drops the keyword.
			string sqlString = string.Format(SqlRetrieveDataToRequestMultipleDatabase, statusFieldName, documentTableName, string.IsNullOrEmpty(completeWhereClause) ? string.Empty : "WHERE", completeWhereClause, secondTableFullName);
			var sqlResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, databaseParameters, dbProvider);

			if (sqlResult.Tables[0].Rows.Count == 0)
				return null;

			var resultList = new List<ColdRequestDocumentVO>();
			foreach (DataRow row in sqlResult.Tables[0].Rows)
			{
				var document = new ColdRequestDocumentVO();
				// Columns 0 to 2 map to OID, status and linked-server name.
				document.OID = Convert.ToInt64(row[0]);
				document.Status = Convert.ToInt32(row[1]);
				document.FromLinkedServer = Convert.ToString(row[2]);
				resultList.Add(document);
			}

			return resultList;
		}

		/// <summary>
		/// Emits one parenthesized group per permission whose field exists in the metadata. Groups
		/// are joined by AND, or by OR when InvertUserPermissionLogicalOperator is set. Inside a
		/// group, allowed values are joined by OR, or by AND once the permission has any denied
		/// values. Returns the wrapped clause when at least one parameter was added, "*" when none
		/// was but some permission allowed "*" with no denials, and "" otherwise.
		/// </summary>
		protected string BuildUserPermissionFilter(List<ColdPermission> permissionList, ColdMetadataVO metadata, DataBaseParameters dbParameters, AccessTypeEnum accessType)
		{
			// Counts every parameter added and decides which kind of result is returned. It also
			// suffixes the transporter and supplier parameter names, so those stay unique across
			// permissions.
			int filtersApplyed = 0;
			int permitionAll = 0;

			StringBuilder sb = new StringBuilder();

			// Counts the groups opened so far; it only decides whether a joiner goes before the
			// next group.
			var parenthesisCount = 0;
			foreach (ColdPermission permition in permissionList)
			{
				// Permissions whose field is not in the metadata add no group and no joiner.
				var mField = metadata.findFieldByName(permition.FieldName);

				if (mField != null)
				{
					if (parenthesisCount > 0)
						sb.Append((!metadata.InvertUserPermissionLogicalOperator) ? " AND " : " OR ");

					sb.Append("(");
					for (int i = 0; i < permition.AllowedValues.Count; i++)
					{
						// With AccessTypeEnum.None, "*" and denied values are skipped here; any
						// other access type sends every allowed value, "*" included, through the
						// equality branch. Example with None: allowed {"A","B"} and denied {"B"}
						// emits only A.
						if ((permition.AllowedValues[i] != "*" && !permition.DeniedValues.Contains(permition.AllowedValues[i])) || accessType != AccessTypeEnum.None)
						{
							// The EndsWith("(") test keeps a joiner from opening a group when
							// earlier values in the group were skipped.
							if (i > 0 && !sb.ToString().EndsWith("(") && permition.DeniedValues.Count > 0)
								sb.Append(" AND ");
							else if (i > 0 && !sb.ToString().EndsWith("("))
								sb.Append(" OR ");

							// Transporter access matches TRANSP_TRANSPORTA_CNPJ against column
							// CNPJ_TRANSP_SEC. The value is then removed from the caller's
							// AllowedValues, and i is stepped back so the value that moved into
							// this index is visited next.
							if (accessType == AccessTypeEnum.Transporter && mField.name.Equals("TRANSP_TRANSPORTA_CNPJ"))
							{
								var transporterParameterName = "CNPJ_TRANSP_SEC_" + filtersApplyed.ToString();
								sb.Append("CNPJ_TRANSP_SEC=" + dbProvider.DBParameterPrefix() + transporterParameterName);
								dbParameters.Add(dbProvider.CreateParameter(transporterParameterName, permition.AllowedValues[i], ParameterDirection.Input, DbType.String));
								permition.AllowedValues.RemoveAt(i);
								i--;
							}
							else if (accessType == AccessTypeEnum.Supplier && mField.name.Equals("DEST_CPF"))
							{
								var supplierParameterName = "DEST_CNPJ_" + filtersApplyed.ToString();
								sb.Append("DEST_CNPJ=" + dbProvider.DBParameterPrefix() + supplierParameterName);
								dbParameters.Add(dbProvider.CreateParameter(supplierParameterName, permition.AllowedValues[i], ParameterDirection.Input, DbType.String));
							}
							else
							{
								// The placeholder is databaseName plus "_" plus the value index.
								// It lines up with the parameter only if
								// CreateParameterColdFieldBased names the parameter after
								// databaseName.
								sb.Append(mField.databaseName + "=" + dbProvider.DBParameterPrefix() + mField.databaseName + "_" + i.ToString());

								// The parameter is created empty, and SetColdSearchParameterValue
								// then converts the string value according to the field
								// definition.
								var insertValue = CreateParameterColdFieldBased(mField, null);
								SetColdSearchParameterValue(insertValue, permition.AllowedValues[i], mField);

								insertValue.ParameterName = insertValue.ParameterName + "_" + i.ToString();

								dbParameters.Add(insertValue);
							}

							filtersApplyed++;
						}
						else if (permition.AllowedValues[i] == "*")
						{
							// j numbers the denied values and gives their parameter suffixes. The
							// tests are ANDed together and with any earlier value, so allowed
							// {"*"} and denied {"X","Y"} gives (COL<>p_0 AND COL<>p_1).
							int j = 0;
							foreach (var item in permition.DeniedValues)
							{
								if (j > 0 || i > 0)
									sb.Append(" AND ");

								sb.Append(mField.databaseName + "<>" + dbProvider.DBParameterPrefix() + mField.databaseName + "_" + j.ToString());

								var insertValue = CreateParameterColdFieldBased(mField, item);
								SetColdSearchParameterValue(insertValue, item, mField);

								insertValue.ParameterName = insertValue.ParameterName + "_" + j.ToString();

								dbParameters.Add(insertValue);
								j++;

								filtersApplyed++;
							}

							// A "*" with no denied values adds no SQL but marks the permission as
							// unrestricted.
							if (permition.DeniedValues.Count == 0)
								permitionAll++;
						}
					}
					// Every matched permission closes its group, even an empty "()"; the cleanup
					// below removes those.
					sb.Append(")");
					parenthesisCount++;
				}
			}

			// Removes empty groups together with their joiner and then wraps the whole string in
			// parentheses. Example: "(A=p_0) AND ()" becomes "((A=p_0))".
			if (filtersApplyed > 0)
			{
				var where = sb.ToString();
				if (where.IndexOf("() AND ") != -1)
				{
					where = where.Replace("() AND ", "");
				}

				if (where.IndexOf(" AND ()") != -1)
				{
					where = where.Replace(" AND ()", "");
				}

				if (where.IndexOf("() OR ") != -1)
				{
					where = where.Replace("() OR ", "");
				}

				if (where.IndexOf(" OR ()") != -1)
				{
					where = where.Replace(" OR ()", "");
				}

				if (!string.IsNullOrEmpty(where))
					where = "(" + where + ")";

				return where;
			}
			else
				return permitionAll > 0 ? "*" : "";
		}

		/// <summary>
		/// A narrower form of BuildUserPermissionFilter. It looks only at EMIT_CNPJ permissions and
		/// compares them to a CNPJ column, has no access-type handling, and uses the same joining,
		/// cleanup and "*" rules.
		/// </summary>
		protected string BuildUserPermissionFilterNullify(List<ColdPermission> permissionList, ColdMetadataVO metadata, DataBaseParameters dbParameters)
		{
			int filtersApplyed = 0;
			int permitionAll = 0;

			StringBuilder sb = new StringBuilder();

			var parenthesisCount = 0;
			foreach (ColdPermission permition in permissionList)
			{
				// Permissions on any other field are ignored.
				if (permition.FieldName != "EMIT_CNPJ")
					continue;

				var mField = metadata.findFieldByName("EMIT_CNPJ");

				if (mField != null)
				{
					if (parenthesisCount > 0)
						sb.Append((!metadata.InvertUserPermissionLogicalOperator) ? " AND " : " OR ");

					sb.Append("(");
					for (int i = 0; i < permition.AllowedValues.Count; i++)
					{
						if (permition.AllowedValues[i] != "*" && !permition.DeniedValues.Contains(permition.AllowedValues[i]))
						{
							if (i > 0 && !sb.ToString().EndsWith("(") && permition.DeniedValues.Count > 0)
							{
								sb.Append(" AND ");
							}
							else if (i > 0 && !sb.ToString().EndsWith("("))
							{
								sb.Append(" OR ");
							}
							sb.Append("CNPJ=" + dbProvider.DBParameterPrefix() + "CNPJ_" + i.ToString());

							// The value is reduced with OnlyAlphanumerics and declared as
							// DbType.Int64; its name becomes CNPJ_i to match the placeholder
							// above.
							var insertValue = dbProvider.CreateParameter("CNPJ", permition.AllowedValues[i].OnlyAlphanumerics(), ParameterDirection.Input, DbType.Int64);
							insertValue.ParameterName = insertValue.ParameterName + "_" + i.ToString();

							dbParameters.Add(insertValue);
							filtersApplyed++;
						}
						else if (permition.AllowedValues[i] == "*")
						{
							var j = 0;
							foreach (var item in permition.DeniedValues)
							{
								if (j > 0 || i > 0)
									sb.Append(" AND ");
								// Denied values become CNPJ<> tests, named by their own index j.
								sb.Append("CNPJ<>" + dbProvider.DBParameterPrefix() + "CNPJ_" + j.ToString());

								var insertValue = dbProvider.CreateParameter("CNPJ", item.OnlyAlphanumerics(), ParameterDirection.Input, DbType.Int64);
								insertValue.ParameterName = insertValue.ParameterName + "_" + j.ToString();

								dbParameters.Add(insertValue);
								j++;

								filtersApplyed++;
							}
							if (permition.DeniedValues.Count == 0)
								permitionAll++;
						}
					}
					sb.Append(")");
					parenthesisCount++;
				}
			}

			// Same cleanup and return rules as BuildUserPermissionFilter.
			if (filtersApplyed > 0)
			{
				var where = sb.ToString();
				if (where.IndexOf("() AND ") != -1)
				{
					where = where.Replace("() AND ", "");
				}

				if (where.IndexOf(" AND ()") != -1)
				{
					where = where.Replace(" AND ()", "");
				}

				if (where.IndexOf("() OR ") != -1)
				{
					where = where.Replace("() OR ", "");
				}

				if (where.IndexOf(" OR ()") != -1)
				{
					where = where.Replace(" OR ()", "");
				}

				if (!string.IsNullOrEmpty(where))
					where = "(" + where + ")";

				return where;
			}
			else
				return permitionAll > 0 ? "*" : "";
		}

		/// <summary>
		/// Retrieve the file representing the Layout of a form
		/// </summary>
		/// <param name="layoutID">Form ID</param>
		/// <returns>Array of bytes representing the layout file itself</returns>
		public virtual byte[] RetrieveLayoutFile(object layoutID)
		{
			// Throws unless a derived class overrides it; both RetrieveAllDocumentPages overloads
			// and RetrieveExtraDocumentPages depend on it for layout bytes.
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Retrieves a list of Document layouts balues.
		/// </summary>
		/// <param name="retrieveMask">is to retrieve the Mask.</param>
		public virtual List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#region Impl. of IColdDAO

		/// <summary>
		/// Finds all forms
		/// </summary>
		/// <param name="onlyName">Defines if the return is all metadata or only name</param>
		/// <returns>DataSet with all forms</returns>
		public DataSet FindAllColdMasks(bool onlyName)
		{
			// onlyName selects just the Nome column; otherwise every column of Mascaras is
			// returned.
			string sqlString;

			if (onlyName)
				sqlString = "SELECT Nome FROM Mascaras";
			else
				sqlString = "SELECT * FROM Mascaras";

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, dbProvider);
		}

		/// <summary>
		/// Finds a given form by name
		/// </summary>
		/// <param name="maskName">Form name</param>
		/// <returns>DataSet containing the form with the given name</returns>
		public DataSet FindColdMask(string maskName)
		{
			// The mask name is sent as a parameter, not spliced into the SQL.
			string sqlString = $"SELECT * FROM Mascaras WHERE Nome = {dbProvider.DBParameterPrefix()}MASKNAME";

			DataBaseParameters parameters = new DataBaseParameters();
			parameters.Add(dbProvider.CreateParameter("MASKNAME", maskName, ParameterDirection.Input, DbType.String));

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString, parameters, dbProvider);
		}

		/// <summary>
		/// Throws unless a derived class overrides it.
		/// </summary>
		public virtual bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Each QueryItemVO adds an equality test, ANDed with the others. parameters must hold at
		/// least one item, or nothing follows the WHERE keyword.
		/// </summary>
		public virtual List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, List<QueryItemVO> parameters)
		{
			var pages = new List<DocumentPage>();

			StringBuilder sqlString = new StringBuilder("SELECT " + documentFieldName + ", MascaraID FROM " + tableName + " where ");
			DataBaseParameters queryParams = new DataBaseParameters();

			int i = 0;
			foreach (QueryItemVO item in parameters)
			{
				// The parameter comes from the metadata field found by database name, while the
				// placeholder uses item.FieldName, so the two names must agree.
				queryParams.Add(CreateParameterColdFieldBased(metadata.FindFieldByDatabaseName(item.FieldName), item.QueryValue));
				if (i > 0)
				{
					sqlString.Append(" AND ");
				}
				sqlString.Append(item.FieldName + "=" + dbProvider.DBParameterPrefix() + item.FieldName);

				i++;
			}

			// Pages come back in DocSequence order, which becomes the page order of the result.
			sqlString.Append(" ORDER BY DocSequence ASC");

			var d = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString.ToString(), queryParams, dbProvider);

			//Keep the maskid and only retrieve it if it the maskId is diferent from the previous. This is reponsable for 
			//perfomance gain in layout retrive
			var dictMaskBilding = new Dictionary<string, byte[]>();
			// Each distinct MascaraID calls RetrieveLayoutFile once; later pages with the same id
			// share that byte array.
			foreach (DataRow row in d.Tables[0].Rows)
			{
				var page = new DocumentPage();
				page.MaskId = row["MascaraID"].ToString();

				if (!dictMaskBilding.Keys.Contains(page.MaskId))
					dictMaskBilding[page.MaskId] = RetrieveLayoutFile(page.MaskId);

				page.MaskFileBuffer = dictMaskBilding[page.MaskId];

				page.Content = row[documentFieldName].ToString();
				// Pages from the main table are marked fiscal, unlike the extra-document pages.
				page.IsFiscalDocument = true;

				pages.Add(page);
			}

			return pages;
		}

		/// <summary>
		/// Finds the pages of one document by its access key. MDFe and CTe metadata also select the
		/// XML column that holds their QR code. With generateExtraDocs set, pages built from each
		/// row's EXTRADOCS are appended after all the main pages.
		/// </summary>
		public virtual List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, string accessKey, bool generateExtraDocs = false)
		{
			var dbprefix = dbProvider.DBParameterPrefix();
			var pages = new List<DocumentPage>();
			StringBuilder sqlString;
			switch (metadata.SpecialKind)
			{
				case SpecialMetadataKind.MDFe:
					sqlString = new StringBuilder("SELECT " + documentFieldName + ", EXTRADOCS, XML_DADOSADIC, MascaraID, XML_MDFe FROM " + tableName + " where ");
					break;

				case SpecialMetadataKind.CTe:
					sqlString = new StringBuilder("SELECT " + documentFieldName + ", EXTRADOCS, XML_DADOSADIC, MascaraID, XML_CTe FROM " + tableName + " where ");
					break;

				default:
					sqlString = new StringBuilder("SELECT " + documentFieldName + ", EXTRADOCS, XML_DADOSADIC, MascaraID FROM " + tableName + " where ");
					break;
			}
			DataBaseParameters queryParams = new DataBaseParameters();

			string prefix, suffix, serie, number, docmodel;
			// The key is split into series, number and more, and GetColumnName picks the column
			// that holds the number. The key is then rebuilt with its prefix for the IDE_ID test.
			HelperXml.GetDocumentNumberFields(accessKey, out prefix, out suffix, out serie, out number, out docmodel);
			string columnNameNNF = HelperXml.GetColumnName(suffix);
			accessKey = HelperXml.MountDocumentKeyWithPrefix(accessKey);

			queryParams.Add(dbProvider.CreateParameter("IDE_SERIE", serie, ParameterDirection.Input, DbType.Int32));
			// A null column name gives the parameter an empty name.
			queryParams.Add(dbProvider.CreateParameter(columnNameNNF ?? "", number, ParameterDirection.Input, DbType.Int32));
			queryParams.Add(dbProvider.CreateParameter("IDE_ID", accessKey,
				ParameterDirection.Input, DbType.String));

			sqlString.Append("IDE_SERIE=" + dbprefix + "IDE_SERIE AND ");
			sqlString.Append(columnNameNNF + "=" + dbprefix + columnNameNNF + " AND ");
			sqlString.Append("IDE_ID=" + dbprefix + "IDE_ID ");

			sqlString.Append(" ORDER BY DocSequence ASC");

			DataSet d;
			// Any failure of the three-key query leads to a second query on IDE_ID alone, after
			// the first query's parameters are cleared.
			try
			{
				d = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString.ToString(), queryParams, dbProvider);
			}
			catch (Exception)
			{
				queryParams.Clear();

				// When the parameter prefix contains ":", the key is written as a literal with its
				// single quotes doubled. Otherwise it stays a parameter and the query runs through
				// ExecuteDataSetWithExtendedBuffer.
				if (dbprefix.Contains(":"))
				{
					var idetemp = accessKey;
					sqlString = new StringBuilder("SELECT " + documentFieldName + ",EXTRADOCS, XML_DADOSADIC, MascaraID" + (metadata.SpecialKind == SpecialMetadataKind.MDFe ? ", XML_MDFe" : metadata.SpecialKind == SpecialMetadataKind.CTe ? ", XML_CTe" : "") + " FROM " + tableName + " where ");
					sqlString.Append("IDE_ID='" + idetemp?.Replace("'", "''") + "'");

					sqlString.Append(" ORDER BY DocSequence ASC");

					d = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString.ToString(), dbProvider);
				}
				else
				{
					var idetemp = accessKey;
					sqlString = new StringBuilder("SELECT " + documentFieldName + ", EXTRADOCS, XML_DADOSADIC, MascaraID" + (metadata.SpecialKind == SpecialMetadataKind.MDFe ? ", XML_MDFe" : metadata.SpecialKind == SpecialMetadataKind.CTe ? ", XML_CTe" : "") + " FROM " + tableName + " where ");
					sqlString.Append("IDE_ID=" + dbprefix + "IDE_ID ");

					sqlString.Append(" ORDER BY DocSequence ASC");

					queryParams.Add(dbProvider.CreateParameter("IDE_ID", idetemp,
						ParameterDirection.Input, DbType.String));

					d = DataBaseHelper.ExecuteDataSetWithExtendedBuffer(dbConnection, dbTransaction, CommandType.Text, sqlString.ToString(), queryParams, dbProvider, 1);
				}
			}

			//Keep the maskid and only retrieve it if it the maskId is diferent from the previous. This is reponsable for 
			//perfomance gain in layout retrive
			var dictMaskBilding = new Dictionary<string, byte[]>();
			// Same layout caching per MascaraID as the other overload.
			foreach (DataRow row in d.Tables[0].Rows)
			{
				var page = new DocumentPage();
				page.MaskId = row["MascaraID"].ToString();

				if (!dictMaskBilding.Keys.Contains(page.MaskId))
					dictMaskBilding[page.MaskId] = RetrieveLayoutFile(page.MaskId);

				page.MaskFileBuffer = dictMaskBilding[page.MaskId];

				// Falls back to a column named Content when the result has no column called
				// documentFieldName.
				var vfieldname = documentFieldName;
				if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
				{
					// The MDFe XML is stored compressed; the QR image is built only when the text
					// contains qrCodMDFe.
					var mdfeXml = Compression.DeCompress(row["XML_MDFe"].ToString());
					if (mdfeXml.Contains("qrCodMDFe"))
					{
						XDocument doc =
							XDocument.Parse(mdfeXml);
						string qrcodemdfe = doc.FindElement("infMDFeSupl").FindChild("qrCodMDFe")?.ValueOrDefault();
						page.QrCode["INFMDFESUPL_QRCODMDFE"] = QrCode.QRGen(qrcodemdfe);
					}
				}

				if (metadata.SpecialKind == SpecialMetadataKind.CTe)
				{
					// Same handling for CTe, reading qrCodCTe under infCTeSupl.
					var cteXml = Compression.DeCompress(row["XML_CTe"].ToString());
					if (cteXml.Contains("qrCodCTe"))
					{
						XDocument doc =
							XDocument.Parse(cteXml);
						string qrcodecte = doc.FindElement("infCTeSupl").FindChild("qrCodCTe")?.ValueOrDefault();
						page.QrCode["INFCTESUPL_QRCODCTE"] = QrCode.QRGen(qrcodecte);
					}
				}

				if (!row.Table.Columns.Contains(documentFieldName))
					vfieldname = "Content";
				page.Content = row[vfieldname].ToString();

				if(metadata.SpecialKind == SpecialMetadataKind.NFe)
                {
					// Reads the DOC_NFe column, so for NFe metadata the selected columns must
					// include it.
					var docNfe = row["DOC_NFe"].ToString();

					if (docNfe.Contains("PIX_QRCODE")) 
					{
						var qrcodefull = "PIX_QRCODE";
						var fieldStart = "<< /T(PIX_QRCODE) /V(";
						// The QR text lies between the field opener and the next ") >>". Example:
						// "<< /T(PIX_QRCODE) /V(abc) >>" yields "abc".
						var init = docNfe.IndexOf(fieldStart);
						var fim = docNfe.IndexOf(") >>", init);
						var qrcode = docNfe.Substring(init + fieldStart.Length, fim - (init + fieldStart.Length));

						page.QrCode[qrcodefull] = QrCode.QRGen(qrcode);

						// The field entry is removed from the page content once its QR image has
						// been built.
						page.Content = page.Content.Replace(fieldStart + qrcode + ") >>", string.Empty);
					}
				}

				// XML_DADOSADIC is compressed XML. Only dadosAdicCodigoBarra entries whose tipo is
				// QRCODE are used, each stored under DADOSADIC_ plus its campo.
				var adic = row["XML_DADOSADIC"].ToString();
				if (!string.IsNullOrEmpty(adic))
				{
					adic = Compression.DeCompress(adic);
					XDocument doc = XDocument.Parse(adic);
					var codes = doc.Descendants("dadosAdicCodigoBarra").Select(code => new
					{
						Campo = code.Element("campo").Value,
						Codigo = code.Element("codigo").Value,
						Tipo = code.Element("tipo").Value
					});

					if (codes.Any())
					{
						foreach (var add in codes.Where(code => code.Tipo.Equals("QRCODE")))
						{
							var fullname = $"DADOSADIC_{add.Campo}";

							page.QrCode[fullname] = QrCode.QRGen(add.Codigo);
							var arg = $"<< /T({fullname}) /V({add.Codigo}) >>";
							// The matching field entry is taken out of the content, as with the
							// PIX code.
							page.Content = page.Content.Replace(arg, string.Empty);
						}
					}

					// Only the first dadosAdicLogo element is used. Its text is looked up by name
					// in LogoCacheManager, and page.Logo stays unset when no logo is found.
					if (adic.IndexOf("dadosAdicLogo") > -1)
					{
						var maskLogo = doc.Descendants("dadosAdicLogo").Select(logoData => new
						{
							Name = logoData.Value
						}).First();

						if (maskLogo != null && !string.IsNullOrWhiteSpace(maskLogo.Name))
						{
							var objLogo = LogoCacheManager.Instance.FindLogoByName(maskLogo.Name);

							if (objLogo != null)
								page.Logo = objLogo.Data;
						}
					}
				}

				page.IsFiscalDocument = true;
				pages.Add(page);
			}

			// Extra documents are read from every row in row order and appended after all the
			// fiscal pages.
			if (generateExtraDocs)
			{
				foreach (DataRow row in d.Tables[0].Rows)
				{
					if (row["EXTRADOCS"] != null)
					{
						var extraDocumentXml = row["EXTRADOCS"].ToString();
						if (extraDocumentXml != string.Empty)
						{
							extraDocumentXml = Compression.DeCompress(extraDocumentXml);
							var pagesExtraDocuments = RetrieveExtraDocumentPages(extraDocumentXml);
							pages.AddRange(pagesExtraDocuments);
						}
					}
				}
			}

			return pages;
		}

		/// <summary>
		/// Receives as parameter the XML of the ExtraDocument element, which is an internal element from DocumentoEletronico. As a result, returns the same
		/// list of pages that would be generated by the original document.
		/// The forms from ExtraDocuments are the same not added to the XM, so we cant get the form path from XM
		/// </summary>
		private List<DocumentPage> RetrieveExtraDocumentPages(string extraDocumentXml)
		{
			// layoutBuffers caches layout bytes by FormName so each form is read once per call.
			List<DocumentPage> documentPages = new List<DocumentPage>();
			IDictionary<string, byte[]> layoutBuffers = new Dictionary<string, byte[]>();

			var doc = XDocument.Parse(extraDocumentXml);

			// Each Document child of ExtraDocuments becomes one page, except event documents
			// matched below.
			var documentStructure = doc.FindElement("ExtraDocuments").FindChildren("Document");

			var cartaCorrecao = String.Empty;

			foreach (var childDocument in documentStructure)
			{
				DocumentPage documentPage = new DocumentPage();

				// Busca o tipo de evento pelo XML

				string childFormName = HelperXml.GetTagValue(childDocument.ToString(), "FormName");

				// The doubled DOCUMENTO_DOCUMENTO_ prefix is collapsed before the regex looks for
				// the TPEVENTO field holding 110110.
				var isCartaCorrecao = Regex
					.IsMatch(childDocument.ToString()
					.Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), @"/T\(DOCUMENTO_EVENTO_TPEVENTO\) /V\(110110\)");

				if (isCartaCorrecao)
				{
					// NSEQEVENTO is parsed as digits only. Each matching document whose sequence
					// is at least this one's overwrites cartaCorrecao, so at most one event
					// document survives all the scans.
					int sequencia = Convert.ToInt32(Regex.Match(childDocument.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), @"/T\(DOCUMENTO_EVENTO_NSEQEVENTO\) /V\(\d*\)").ToString().OnlyNumerics());

					foreach (var daFatura in documentStructure)
					{
						var isDaFatura = Regex.IsMatch(daFatura.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), @"/T\(DOCUMENTO_EVENTO_TPEVENTO\) /V\(110110\)");

						if (isDaFatura)
						{
							int iSequencia = Convert.ToInt32(Regex.Match(daFatura.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), @"/T\(DOCUMENTO_EVENTO_NSEQEVENTO\) /V\(\d*\)").ToString().OnlyNumerics());

							if (iSequencia >= sequencia)
								cartaCorrecao = daFatura.ToString();
						}
					}
				}
				else
				{
					// Non-event documents become pages right away, in document order.
					documentPage.MaskId = childFormName;

					// The CDATA opener is removed and the last three characters are dropped.
					documentPage.Content = childDocument.FindChild("FDF").ToString().Replace("<![CDATA[", "");
					documentPage.Content = documentPage.Content.Substring(0, documentPage.Content.Length - 3);

					byte[] layoutBufferAux;

					// The first request for a form calls RetrieveLayoutFile; repeats reuse the
					// cached array.
					if (!layoutBuffers.TryGetValue(documentPage.MaskId, out layoutBufferAux))
					{
						documentPage.MaskFileBuffer = RetrieveLayoutFile(documentPage.MaskId);
						layoutBuffers.Add(documentPage.MaskId, documentPage.MaskFileBuffer);
					}
					else
						documentPage.MaskFileBuffer = layoutBufferAux;

					documentPage.IsFiscalDocument = false;
					documentPages.Add(documentPage);
				}
			}

			// The surviving event document is added once, as the last page, after being parsed
			// again from its string.
			if (!String.IsNullOrWhiteSpace(cartaCorrecao))
			{
				var correctionLetterDoc = XDocument.Parse(cartaCorrecao);

				string childFormName = HelperXml.GetTagValue(correctionLetterDoc.ToString(), "FormName");

				DocumentPage documentPage = new DocumentPage();

				documentPage.MaskId = childFormName;

				documentPage.Content = correctionLetterDoc.FindElement("Document").FindChild("FDF").ToString().Replace("<![CDATA[", "");
				documentPage.Content = documentPage.Content.Substring(0, documentPage.Content.Length - 3);

				byte[] layoutBufferAux;

				if (!layoutBuffers.TryGetValue(documentPage.MaskId, out layoutBufferAux))
				{
					documentPage.MaskFileBuffer = RetrieveLayoutFile(documentPage.MaskId);
					layoutBuffers.Add(documentPage.MaskId, documentPage.MaskFileBuffer);
				}
				else
					documentPage.MaskFileBuffer = layoutBufferAux;

				documentPage.IsFiscalDocument = false;
				documentPages.Add(documentPage);
			}

			return documentPages;
		}

        /// <summary>
        /// Retrieve the XML from the database.
        /// </summary>
        /// <param name="metadata">the metadata to use to filter the query.</param>
        /// <param name="xmlFieldName">the name of the field containing the XML.</param>
        /// <param name="tableName">the name of the table.</param>
        /// <param name="parameters">the list of paramters to use in the WHERE part of the query.</param>
        public string RetrieveXmDocument(ColdMetadataVO metadata, string xmlFieldName, string tableName, List<QueryItemVO> parameters)
		{
			// Builds the WHERE clause the same way as the first RetrieveAllDocumentPages overload
			// and returns the XML column of the first row, or an empty string.
			StringBuilder sqlString = new StringBuilder("SELECT " + xmlFieldName + " FROM " + tableName + " where ");
			DataBaseParameters queryParams = new DataBaseParameters();

			int i = 0;
			foreach (QueryItemVO item in parameters)
			{
				queryParams.Add(CreateParameterColdFieldBased(metadata.FindFieldByDatabaseName(item.FieldName), item.QueryValue));
				if (i > 0)
				{
					sqlString.Append(" AND ");
				}
				sqlString.Append(item.FieldName + "=" + dbProvider.DBParameterPrefix() + item.FieldName);

				i++;
			}

			// For multi-page documents only the DocSequence = 1 row is read, so the XML comes from
			// the first page.
			if (metadata.AllowMultiplePages)
			{
				if (parameters.Count > 0)
					sqlString.Append(" AND ");

				sqlString.Append("DocSequence = 1");
			}

			var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString.ToString(), queryParams, dbProvider);

			if (result.Tables[0].Rows.Count > 0)
				return result.Tables[0].Rows[0][xmlFieldName].ToString();

			return string.Empty;
		}

		/// <summary>
		/// Throws unless a derived class overrides it.
		/// </summary>
		public virtual void CreateMetadataTable(string metadataFile, string tableName, bool allowMultiplePages)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Throws unless a derived class overrides it.
		/// </summary>
		public virtual void AlterMetadataTable(string metadataFile, ColdMetadataVO alterMetadata)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Runs on the current connection and transaction with tableName spliced straight into the
		/// statement.
		/// </summary>
		public virtual void DropMetadataTable(string tableName)
		{
			string sqlString;

			sqlString = "DROP TABLE " + tableName;

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlString);
		}

		/// <summary>
		/// Returns COUNT(*) of the named table converted to int.
		/// </summary>
		public virtual int CountMetadataRows(string tablename)
		{
			string sqlString;

			sqlString = "SELECT COUNT(*) FROM " + tablename;

			return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlString));
		}

		/// <summary>
		/// Cria as tabelas básicas no banco de dados.
		/// </summary>
		public virtual void CreateBasicDBStructure()
		{
			// Throws unless a derived class overrides it.
			throw new Exception("The method or operation is not implemented.");
		}


		/// <summary>
		/// Throws unless a derived class overrides it.
		/// </summary>
		public virtual bool FindTable(string tableName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Throws unless a derived class overrides it.
		/// </summary>
		public virtual bool ColumnExists(string tableName, string fieldName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Throws unless a derived class overrides it.
		/// </summary>
		public virtual bool ColumnExistsCold(string fieldName, ColdConnectionVO coldConnection)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Throws unless a derived class overrides it.
		/// </summary>
		public virtual void UpdateField(ColdFieldVO field, object value, string tableName, ColdFieldVO keyField, object keyValue)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
