/*
 * Turns a form data document (XMLDataFile, Groups, Formulary, XMLBody, register) into column/value
 * entries for a cold-storage table, builds the matching parameterized INSERT text, checks required
 * fields, and writes cancellation records. BuildDataList is the main path: it maps registers to
 * metadata fields through AddToDataList, adds kind-specific XML columns for NFe, MDFe and CTe
 * documents, then renders the form as FDF text through ConvertToFDF and stores it with a form name
 * and a hash. ConvertToFDF sets the shared _codeFields table that GetCodeValue reads, so code
 * lookups depend on the mapper it chose. CreateXmlDataList splits a multi-form file into
 * single-formulary documents, the shape the other parsers read. CancelDocumentInCold runs all
 * cancellations in one transaction and commits once.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.Services.Business.Cold
{
	internal partial class ColdServiceImpl : IColdService, IBusinessService
	{
		/// <summary>
		/// Fills fieldsList for one page. The register pass runs first, so the later Add*EntryItem
		/// calls can overwrite any column it already set. firstPage decides whether the
		/// authorization and full document XML are stored; later pages get only the status and
		/// additional data. The FDF, MASCARAID and HASHCODE entries come last and are skipped for
		/// CTeEntrada.
		/// </summary>
		private void BuildDataList(string xmlDataDocument, ColdMetadataVO metadata, string xmlDataAuthorization, string xmlDocument, string xmlAdditionalData, List<EntryItemVO> fieldsList, IDictionary<string, ColdFieldVO> dict, bool firstPage, bool isForbidden)
		{
			XmlDocument dataDocument = new XmlDocument();
			// The adjusted string replaces the parameter, so the FDF conversion and form-name
			// lookup below also see the adjusted XML.
			xmlDataDocument = this.AdjustERPControlField(xmlDataDocument);
			dataDocument.LoadXml(xmlDataDocument);
			XmlElement documentElement = dataDocument.DocumentElement;
			// Only the first Groups element is read, and only its first child, and only if that
			// child is a Formulary; within it only the first XMLBody is read. CreateXmlDataList
			// produces documents with exactly one formulary, which fits this shape.
			foreach (XmlNode groupsNode in documentElement.ChildNodes)
			{
				if (groupsNode.Name == "Groups")
				{
					foreach (XmlNode formulary in groupsNode)
					{
						if (formulary.Name == "Formulary")
						{
							foreach (XmlNode bodyNode in formulary.ChildNodes)
							{
								if (bodyNode.Name == "XMLBody")
								{
									foreach (XmlNode register in bodyNode.ChildNodes)
									{
										if (register.Name != "register")
										{
											continue;
										}
										foreach (XmlNode attributeNode in register.ChildNodes)
										{
											// dict maps metadata field names to fields; registers
											// whose attribute is not a configured field are
											// ignored.
											if (attributeNode.Name == "attribute" && dict.TryGetValue(attributeNode.FirstChild.Value, out var field))
											{
												this.AddToDataList(register, fieldsList, field);
											}
										}
									}
									break;
								}
							}
						}
						break;
					}
					break;
				}
			}
			string accessKey = "";
			// For NFe the first page stores authorization, status and document XML; later pages
			// store only status and additional data.
			if (metadata.SpecialKind == SpecialMetadataKind.NFe)
			{
				if (firstPage)
				{
					this.AddAuthorizationEntryItem(fieldsList, this.CompactDocument(xmlDataAuthorization), metadata);
					this.AddStatusEntryItem(fieldsList, metadata, isForbidden);
					this.AddNFeEntryItem(fieldsList, this.CompactDocument(xmlDocument), metadata);
					if (!string.IsNullOrEmpty(xmlAdditionalData))
					{
						this.AddAdditionalDataItem(fieldsList, this.CompactDocument(xmlAdditionalData), metadata);
						// PACKAGE is filled only when both tags appear in the raw text;
						// FindElement then takes the PACOTE element's value.
						if (xmlAdditionalData.Contains("<impressaoControlada>") && xmlAdditionalData.Contains("<PACOTE>"))
						{
							EntryItemVO packageItem = new EntryItemVO();
							packageItem.FieldName = "PACKAGE";
							packageItem.QueryValue = XDocument.Parse(xmlAdditionalData).FindElement("PACOTE").Value;
							fieldsList.Add(packageItem);
						}
					}
				}
				else
				{
					this.AddStatusEntryItem(fieldsList, metadata, isForbidden);
					if (!string.IsNullOrEmpty(xmlAdditionalData))
					{
						this.AddAdditionalDataItem(fieldsList, this.CompactDocument(xmlAdditionalData), metadata);
					}
				}
				// Every occurrence of the prefix text is removed, so the prefix followed by digits
				// becomes just the digits.
				accessKey = this.GetAccessKeyValue(xmlDataAuthorization, xmlDocument).Replace("NFe", "");
			}
			// Same pattern as NFe, but the document column comes from mdfefield and no PACKAGE
			// entry is made.
			if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
			{
				if (firstPage)
				{
					this.AddAuthorizationEntryItem(fieldsList, this.CompactDocument(xmlDataAuthorization), metadata);
					this.AddStatusEntryItem(fieldsList, metadata, isForbidden);
					this.AddMDFeEntryItem(fieldsList, this.CompactDocument(xmlDocument), metadata);
				}
				else
				{
					this.AddStatusEntryItem(fieldsList, metadata, isForbidden);
				}
				if (!string.IsNullOrEmpty(xmlAdditionalData))
				{
					this.AddAdditionalDataItem(fieldsList, this.CompactDocument(xmlAdditionalData), metadata);
				}
				accessKey = this.GetAccessKeyValue(xmlDataAuthorization, xmlDocument).Replace("MDFe", "");
			}
			else if (metadata.SpecialKind.IsIn(SpecialMetadataKind.CTe, SpecialMetadataKind.CTeEntrada, SpecialMetadataKind.CTeOS))
			{
				if (firstPage)
				{
					this.AddAuthorizationEntryItem(fieldsList, this.CompactDocument(xmlDataAuthorization), metadata);
					this.AddStatusEntryItem(fieldsList, metadata, isForbidden);
					this.AddCTeEntryItem(fieldsList, this.CompactDocument(xmlDocument), metadata);
				}
				else
				{
					this.AddStatusEntryItem(fieldsList, metadata, isForbidden);
				}
				if (!string.IsNullOrEmpty(xmlAdditionalData))
				{
					this.AddAdditionalDataItem(fieldsList, this.CompactDocument(xmlAdditionalData), metadata);
				}
				accessKey = this.GetAccessKeyValue(xmlDataAuthorization, xmlDocument).Replace("CTe", "");
			}
			// Every kind except CTeEntrada, non-special metadata included, gets the FDF document,
			// MASCARAID and HASHCODE columns; CreateInsertString adds the same two column names
			// under the same condition.
			if (!metadata.SpecialKind.IsIn(SpecialMetadataKind.CTeEntrada))
			{
				string version = null;
				// The CTe layout version comes from the versao attribute of infCte; a parse
				// failure or missing attribute leaves version null, which matches no case in
				// ConvertToFDF.
				if (xmlDocument.IndexOf("infCte") > -1)
				{
					try
					{
						version = XDocument.Parse(xmlDocument).FindElement("infCte").Attribute("versao").Value;
					}
					catch
					{
					}
				}
				EntryItemVO documentItem = new EntryItemVO();
				// The first DocumentFieldVO in the metadata names the column that receives the FDF
				// text.
				DocumentFieldVO documentField = this.GetDocumentField(metadata.fields);
				documentItem.FieldName = documentField.databaseName;
				bool isCTeSimp = xmlDocument.Contains("<CTeSimp");
				string fdf = this.ConvertToFDF(xmlDataDocument, version, isCTeSimp);
				if (!string.IsNullOrEmpty(xmlDocument))
				{
					// CST and document-type values in the FDF are replaced from the fiscal XML
					// when one is supplied.
					fdf = HelperXml.ReplaceFDFCSTAndTpDocValues(fdf, xmlDocument);
				}
				// Compaction happens before hashing, so the hash is taken over the stored text,
				// compressed or not.
				documentItem.QueryValue = this.CompactDocument(fdf);
				fieldsList.Add(documentItem);
				EntryItemVO maskItem = new EntryItemVO();
				maskItem.FieldName = "MASCARAID";
				string formName = this.GetFormName(xmlDataDocument);
				maskItem.QueryValue = formName;
				fieldsList.Add(maskItem);
				EntryItemVO hashItem = new EntryItemVO();
				hashItem.FieldName = "HASHCODE";
				int hash;
				try
				{
					// The protocol tag is 23 characters, so the 43-character cut removes it plus
					// the 20 characters after it, keeping the protocol number out of the hash.
					// When the tag is absent IndexOf gives -1, Substring throws, and the hash of
					// the whole text is used.
					int protocolIndex = documentItem.QueryValue.IndexOf("(PROTCTE_INFPROT_NPROT)");
					string oldValue = documentItem.QueryValue.Substring(protocolIndex, 43);
					hash = documentItem.QueryValue.Replace(oldValue, "").GetHashCode();
				}
				catch
				{
					hash = documentItem.QueryValue.GetHashCode();
				}
				hashItem.QueryValue = hash.ToString();
				fieldsList.Add(hashItem);
			}
		}

		/// <summary>
		/// The column comes from the metadata attribute additionaldatafield. An entry already
		/// holding that column, for example one filled from a register, is overwritten in place so
		/// the column appears only once; otherwise a new entry is appended.
		/// </summary>
		private void AddAdditionalDataItem(List<EntryItemVO> fields, string xmlAdditionalData, ColdMetadataVO metadata)
		{
			string key = metadata.AdditionalAttributes["additionaldatafield"];
			ColdFieldVO coldFieldVO = metadata.findFieldByName(key);
			foreach (EntryItemVO field in fields)
			{
				if (field.FieldName == coldFieldVO.databaseName)
				{
					field.QueryValue = xmlAdditionalData;
					return;
				}
			}
			EntryItemVO entryItemVO = new EntryItemVO();
			entryItemVO.FieldName = coldFieldVO.databaseName;
			entryItemVO.QueryValue = xmlAdditionalData;
			fields.Add(entryItemVO);
		}

		private string CompactDocument(string document)
		{
			// Compression runs only when a cold configuration exists and CompactCold is set; if
			// compression throws, the uncompressed text is returned.
			if (GeneralSettings.Instance.ColdConfig != null && GeneralSettings.Instance.ColdConfig.CompactCold)
			{
				try
				{
					document = Compression.Compress(document, Encoding.UTF8);
				}
				catch
				{
				}
			}
			return document;
		}

		/// <summary>
		/// Returns the first DocumentFieldVO in list order, or null when there is none.
		/// </summary>
		private DocumentFieldVO GetDocumentField(List<ColdFieldVO> metadataFields)
		{
			foreach (ColdFieldVO metadataField in metadataFields)
			{
				if (metadataField is DocumentFieldVO)
				{
					DocumentFieldVO result = metadataField as DocumentFieldVO;
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds at most one entry, taken from the first value child of the register; a register
		/// with no value child adds nothing.
		/// </summary>
		private void AddToDataList(XmlNode registerNode, List<EntryItemVO> dataList, ColdFieldVO field)
		{
			EntryItemVO entryItemVO = new EntryItemVO();
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
			foreach (XmlNode childNode in registerNode.ChildNodes)
			{
				if (childNode.Name != "value")
				{
					continue;
				}
				entryItemVO.FieldName = field.databaseName;
				try
				{
					// With SubstrRegex set, only the matched text is stored. An empty match is
					// logged and thrown so the catch below applies the same fallback as any other
					// read failure, such as a value element with no text.
					if (!string.IsNullOrEmpty(field.SubstrRegex))
					{
						string text = childNode.FirstChild.Value.MatchRegex(field.SubstrRegex);
						if (string.IsNullOrEmpty(text))
						{
							logger.ErrorFormat("A expressão regular {0} do campo {1} não encontrou nenhum resultado no valor {2}.", field.SubstrRegex, field.name, childNode.FirstChild.Value);
							throw new InvalidOperationException("No matches found.");
						}
						entryItemVO.QueryValue = text;
					}
					else
					{
						entryItemVO.QueryValue = childNode.FirstChild.Value;
					}
				}
				catch
				{
					// Required fields get "0" so the column still receives a value; optional
					// fields get null.
					if (field.required)
					{
						entryItemVO.QueryValue = "0";
					}
					else
					{
						entryItemVO.QueryValue = null;
					}
				}
				dataList.Add(entryItemVO);
				break;
			}
		}

		/// <summary>
		/// Stores the authorization XML under the column named by authorizationfield, replacing an
		/// existing entry for that column or appending one.
		/// </summary>
		private void AddAuthorizationEntryItem(List<EntryItemVO> fields, string xmlAuthorization, ColdMetadataVO metadata)
		{
			string key = metadata.AdditionalAttributes["authorizationfield"];
			ColdFieldVO coldFieldVO = metadata.findFieldByName(key);
			foreach (EntryItemVO field in fields)
			{
				if (field.FieldName == coldFieldVO.databaseName)
				{
					field.QueryValue = xmlAuthorization;
					return;
				}
			}
			EntryItemVO entryItemVO = new EntryItemVO();
			entryItemVO.FieldName = coldFieldVO.databaseName;
			entryItemVO.QueryValue = xmlAuthorization;
			fields.Add(entryItemVO);
		}

		/// <summary>
		/// Same replace-or-append rule, with the column named by nfefield.
		/// </summary>
		private void AddNFeEntryItem(List<EntryItemVO> fields, string xmlDocument, ColdMetadataVO metadata)
		{
			string key = metadata.AdditionalAttributes["nfefield"];
			ColdFieldVO coldFieldVO = metadata.findFieldByName(key);
			foreach (EntryItemVO field in fields)
			{
				if (field.FieldName == coldFieldVO.databaseName)
				{
					field.QueryValue = xmlDocument;
					return;
				}
			}
			EntryItemVO entryItemVO = new EntryItemVO();
			entryItemVO.FieldName = coldFieldVO.databaseName;
			entryItemVO.QueryValue = xmlDocument;
			fields.Add(entryItemVO);
		}

		/// <summary>
		/// Same replace-or-append rule, with the column named by mdfefield.
		/// </summary>
		private void AddMDFeEntryItem(List<EntryItemVO> fields, string xmlDocument, ColdMetadataVO metadata)
		{
			string key = metadata.AdditionalAttributes["mdfefield"];
			ColdFieldVO coldFieldVO = metadata.findFieldByName(key);
			foreach (EntryItemVO field in fields)
			{
				if (field.FieldName == coldFieldVO.databaseName)
				{
					field.QueryValue = xmlDocument;
					return;
				}
			}
			EntryItemVO entryItemVO = new EntryItemVO();
			entryItemVO.FieldName = coldFieldVO.databaseName;
			entryItemVO.QueryValue = xmlDocument;
			fields.Add(entryItemVO);
		}

		/// <summary>
		/// Same replace-or-append rule, with the column named by ctefield.
		/// </summary>
		private void AddCTeEntryItem(List<EntryItemVO> fields, string xmlDocument, ColdMetadataVO metadata)
		{
			string key = metadata.AdditionalAttributes["ctefield"];
			ColdFieldVO coldFieldVO = metadata.findFieldByName(key);
			foreach (EntryItemVO field in fields)
			{
				if (field.FieldName == coldFieldVO.databaseName)
				{
					field.QueryValue = xmlDocument;
					return;
				}
			}
			EntryItemVO entryItemVO = new EntryItemVO();
			entryItemVO.FieldName = coldFieldVO.databaseName;
			entryItemVO.QueryValue = xmlDocument;
			fields.Add(entryItemVO);
		}

		/// <summary>
		/// Unlike the other Add methods this always appends, without checking for an existing
		/// entry. The value is "110" when isForbidden is true and "100" otherwise.
		/// </summary>
		private void AddStatusEntryItem(List<EntryItemVO> fields, ColdMetadataVO metadata, bool isForbidden)
		{
			string key = metadata.AdditionalAttributes["statusfield"];
			ColdFieldVO coldFieldVO = metadata.findFieldByName(key);
			EntryItemVO entryItemVO = new EntryItemVO();
			entryItemVO.FieldName = coldFieldVO.databaseName;
			entryItemVO.QueryValue = ((!isForbidden) ? "100" : "110");
			fields.Add(entryItemVO);
		}

		/// <summary>
		/// Builds an FDF 1.2 document with one /T /V pair per register of the first formulary's
		/// XMLBody, followed by the XMLHead automatic fields. First it picks the code table for
		/// GetCodeValue: data containing IDE_CMUNENV uses the mapper for the given version, with
		/// 4.00 split on isCTeSimp, and data without that marker uses the CTe103 table. A version
		/// outside the four listed, null included, leaves _codeFields as the previous call set it.
		/// </summary>
		private string ConvertToFDF(string xmlDataDocument, string version = null, bool isCTeSimp = false)
		{
			if (xmlDataDocument.IndexOf("IDE_CMUNENV") != -1)
			{
				switch (version)
				{
				case "1.04":
					this._codeFields = CTe104Mapper.GlobalCodeFields;
					break;
				case "2.00":
					this._codeFields = CTe200Mapper.GlobalCodeFields;
					break;
				case "3.00":
					this._codeFields = CTe300Mapper.GlobalCodeFields;
					break;
				case "4.00":
					if (isCTeSimp)
					{
						this._codeFields = CTeSimp400Mapper.GlobalCodeFields;
					}
					else
					{
						this._codeFields = CTe400Mapper.GlobalCodeFields;
					}
					break;
				}
			}
			else
			{
				this._codeFields = CTe103Mapper.GlobalCodeFields;
			}
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(xmlDataDocument);
			XmlElement documentElement = xmlDocument.DocumentElement;
			StringBuilder stringBuilder = new StringBuilder();
			// Header and trailer wrap the field array; everything appended in between comes from
			// GetFDFField as complete << >> entries.
			stringBuilder.Append("%FDF-1.2 \n 1 0 obj <</FDF<</Fields[");
			string automaticFields = string.Empty;
			foreach (XmlNode groupsNode in documentElement.ChildNodes)
			{
				if (groupsNode.Name == "Groups")
				{
					foreach (XmlNode formulary in groupsNode)
					{
						if (formulary.Name == "Formulary")
						{
							// Automatic fields are gathered here but appended only after all body
							// fields.
							automaticFields += this.GetAutomaticFields(formulary);
							foreach (XmlNode bodyNode in formulary.ChildNodes)
							{
								if (bodyNode.Name != "XMLBody")
								{
									continue;
								}
								foreach (XmlNode register in bodyNode.ChildNodes)
								{
									if (register.Name == "register")
									{
										stringBuilder.Append(this.GetFDFField(register));
									}
								}
								break;
							}
						}
						break;
					}
					break;
				}
			}
			if (!string.IsNullOrEmpty(automaticFields))
			{
				stringBuilder.Append(automaticFields);
			}
			stringBuilder.Append("]>> >>\n endobj \n trailer \n << /Root 1 0 R >> \n %%EOF");
			string result = stringBuilder.ToString();
			stringBuilder = null;
			return result;
		}

		/// <summary>
		/// Reads only when XMLHead is the first child of the formulary; any other first child stops
		/// the loop and an empty string is returned. Within XMLHead every Form child is visited,
		/// and in each Form only the first AutomaticFields element contributes its registers.
		/// </summary>
		private string GetAutomaticFields(XmlNode node)
		{
			string fields = string.Empty;
			foreach (XmlNode headNode in node.ChildNodes)
			{
				if (headNode.Name != "XMLHead")
				{
					break;
				}
				foreach (XmlNode formNode in headNode.ChildNodes)
				{
					if (formNode.Name != "Form")
					{
						continue;
					}
					foreach (XmlNode automaticFieldsNode in formNode.ChildNodes)
					{
						if (automaticFieldsNode.Name != "AutomaticFields")
						{
							continue;
						}
						foreach (XmlNode register in automaticFieldsNode.ChildNodes)
						{
							if (register.Name == "register")
							{
								fields += this.GetFDFField(register);
							}
						}
						break;
					}
				}
				break;
			}
			return fields;
		}

		/// <summary>
		/// Reads attribute, value and datatype from the register's children; a repeated child
		/// overwrites the earlier one, and a value element with no children yields an empty value.
		/// Barcode datatypes convert the value through BarcodeWrapper, QRCODE keeps it unchanged,
		/// and LOGOTIPO returns an empty string so the field is left out of the FDF. Only the value
		/// is escaped; the attribute goes into /T as it is.
		/// </summary>
		private string GetFDFField(XmlNode register)
		{
			string attribute = string.Empty;
			string value = string.Empty;
			string dataType = string.Empty;
			foreach (XmlNode childNode in register.ChildNodes)
			{
				switch (childNode.Name)
				{
				case "attribute":
					attribute = childNode.FirstChild.Value;
					break;
				case "value":
					value = ((!childNode.HasChildNodes) ? "" : childNode.FirstChild.Value);
					break;
				case "datatype":
					dataType = childNode.FirstChild.Value;
					break;
				}
			}
			switch (dataType)
			{
			case "CB_128A":
				value = BarcodeWrapper.Code128A(value);
				break;
			case "CB_128B":
				value = BarcodeWrapper.Code128B(value);
				break;
			case "CB_128C":
				value = BarcodeWrapper.Code128C(value);
				break;
			case "CB_3-9":
				value = BarcodeWrapper.Code39(value);
				break;
			case "CB_2-5":
				value = BarcodeWrapper.Code25(value);
				break;
			case "QRCODE":
				break;
			case "LOGOTIPO":
				return string.Empty;
			}
			return "<< /T(" + attribute + ") /V(" + this.formateFdfValue(this.GetCodeValue(attribute, value)) + ") >>";
		}

		/// <summary>
		/// Looks up the value in _codeFields under the attribute name cut at the first dot, so
		/// NAME.2 is looked up as NAME. When that table holds the value, the mapped entry replaces
		/// it; otherwise, or if the lookup throws, the original value is kept. The result is then
		/// canonicalized and the TORRELIOBreakLineHere marker becomes a newline.
		/// </summary>
		private string GetCodeValue(string attributeName, string value)
		{
			string codeValue = value;
			int dotIndex = attributeName.IndexOf(".");
			if (dotIndex != -1)
			{
				attributeName = attributeName.Substring(0, dotIndex);
			}
			try
			{
				if (this._codeFields.Keys.Contains(attributeName) && this._codeFields[attributeName].Contains(value))
				{
					codeValue = Convert.ToString(this._codeFields[attributeName][value]);
				}
			}
			catch
			{
			}
			codeValue = HelperXml.MakeCanonical(codeValue);
			codeValue = codeValue.Replace("TORRELIOBreakLineHere", "\n");
			return codeValue;
		}

		/// <summary>
		/// Escapes characters that would end or break an FDF string. &amp;amp; is unescaped first,
		/// and backslashes are doubled before parentheses get their escape backslash, so the added
		/// backslashes are not doubled again: a(b) becomes a\(b\) and x\y becomes x\\y.
		/// </summary>
		private string formateFdfValue(string value)
		{
			value = value.Replace("&amp;", "&");
			value = value.Replace("\\", "\\\\");
			value = value.Replace(")", "\\)").Replace("(", "\\(");
			value = value.Replace(">", "\\>");
			value = value.Replace("<", "\\<");
			return value;
		}

		/// <summary>
		/// Nulls each entry's name and value before clearing, so any other reference to these entry
		/// objects sees them emptied as well.
		/// </summary>
		private void ClearEntryItem(List<EntryItemVO> data)
		{
			data.ForEach(delegate(EntryItemVO item)
			{
				item.FieldName = null;
				item.QueryValue = null;
			});
			data.Clear();
		}

		/// <summary>
		/// Builds a parameterized INSERT whose column list and VALUES list must keep the same
		/// order: metadata fields, then SpecialFields when SpecialKind is not 0, then DOCSEQUENCE
		/// when AllowMultiplePages is set, then MASCARAID and HASHCODE unless the kind is
		/// CTeEntrada. Column and parameter names are the upper-cased databaseName values.
		/// </summary>
		public string CreateInsertString(ColdConnectionVO coldConnection, ColdMetadataVO metadata)
		{
			string parameterPrefix = string.Empty;
			// OLEDB, SQL Server and MySql use @ and Oracle uses :, while any other provider gets
			// no prefix.
			switch (coldConnection.providerKind)
			{
			case DBProviders.OLEDB:
			case DBProviders.SQLServer:
			case DBProviders.MySql:
				parameterPrefix = "@";
				break;
			case DBProviders.Oracle:
				parameterPrefix = ":";
				break;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("INSERT INTO ").Append(coldConnection.tablename.ToUpper());
			stringBuilder.Append("(");
			int count = metadata.fields.Count;
			string[] parameterNames = new string[count];
			string insertCommand;
			for (int i = 0; i < count; i++)
			{
				ColdFieldVO coldFieldVO = metadata.fields[i];
				if (i > 0)
				{
					stringBuilder.Append(",");
				}
				string columnName = coldFieldVO.databaseName.ToUpper();
				stringBuilder.Append(columnName);
				parameterNames[i] = parameterPrefix + columnName;
			}
			// With SQL Server, table cold, fields a and b, SpecialKind 0, a single page and the
			// MASCARAID/HASHCODE pair included, the text is INSERT INTO COLD(A,B,MASCARAID,
			// HASHCODE) VALUES(@A,@B,@MASCARAID,@HASHCODE).
			if (metadata.SpecialKind != 0)
			{
				string[] specialFields = ColdServiceImpl.SpecialFields;
				foreach (string specialField in specialFields)
				{
					stringBuilder.Append(",").Append(specialField);
				}
			}
			if (metadata.AllowMultiplePages)
			{
				stringBuilder.Append(",DOCSEQUENCE");
			}
			if (metadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
			{
				stringBuilder.Append(",MASCARAID, HASHCODE");
			}
			stringBuilder.Append(") VALUES(");
			for (int k = 0; k < parameterNames.Length; k++)
			{
				if (k > 0)
				{
					stringBuilder.Append(",");
				}
				stringBuilder.Append(parameterNames[k]);
			}
			if (metadata.SpecialKind != 0)
			{
				string[] specialFields = ColdServiceImpl.SpecialFields;
				foreach (string specialField in specialFields)
				{
					stringBuilder.Append(",").Append(parameterPrefix).Append(specialField);
				}
			}
			if (metadata.AllowMultiplePages)
			{
				stringBuilder.Append(",").Append(parameterPrefix).Append("DOCSEQUENCE");
			}
			if (metadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
			{
				stringBuilder.Append(",").Append(parameterPrefix).Append("MASCARAID");
				stringBuilder.Append(",").Append(parameterPrefix).Append("HASHCODE");
			}
			stringBuilder.Append(")");
			insertCommand = stringBuilder.ToString();
			stringBuilder = null;
			return insertCommand;
		}

		/// <summary>
		/// Extracts the form values, validates them against the metadata and, when IsValid rejects
		/// the details, logs one message naming the connection and file with a reason per problem,
		/// then returns false. Details whose kind has no reason text, such as None or
		/// LayoutNotFound for CTeEntrada, add no line.
		/// </summary>
		public bool ValidateInsertDocument(ColdConnectionVO coldConnection, ColdMetadataVO metadata, InsertProcessVO ipvo)
		{
			NameValueCollection coldFieldsFromXMLData = this.GetColdFieldsFromXMLData(ipvo.XmlData, metadata.fields);
			List<ColdMetadataValidateDetailVO> validateDetails = this.ValidateFields(coldFieldsFromXMLData, metadata);
			if (!IsValid(validateDetails))
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(string.Format("Problema de inserção no cold. Conexão de saída: {0} - {1} do arquivo: {2}", coldConnection.id, coldConnection.name, Path.GetFileName(ipvo.FileName)));
				stringBuilder.Append(Environment.NewLine);
				foreach (ColdMetadataValidateDetailVO validateDetail in validateDetails)
				{
					string reason = string.Empty;
					switch (validateDetail.Kind)
					{
					case MetadataError.FieldIsMandatory:
						reason = "Campo obrigatório não informado.";
						break;
					case MetadataError.LayoutNotFound:
						if (metadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
						{
							reason = "O layout informado não foi cadastrado. O arquivo de layout referente a este documento deve ser importado para o sistema.";
						}
						break;
					case MetadataError.MandatoryFieldWhitoutValue:
						reason = "Campos obrigatórios não permitem valores vazios.";
						break;
					case MetadataError.UnexpectedError:
						reason = "Um erro inesperado ocorreu durante a operação. Contate o administrador do sistema.";
						break;
					default:
						reason = string.Empty;
						break;
					}
					if (!string.IsNullOrEmpty(reason))
					{
						stringBuilder.Append(string.Format("Campo: {0} apresentou o seguinte problema: {1}", validateDetail.Field.name, reason)).Append(Environment.NewLine);
					}
				}
				ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
				logger.Error(stringBuilder.ToString());
				stringBuilder = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns one detail per metadata field, valid ones included with kind None. The only
		/// error set here is FieldIsMandatory, for a required, non-document field whose name is
		/// missing from the collection; a present but empty value is not null in a
		/// NameValueCollection, so it passes.
		/// </summary>
		public List<ColdMetadataValidateDetailVO> ValidateFields(NameValueCollection fieldsToValidate, ColdMetadataVO metadata)
		{
			List<ColdMetadataValidateDetailVO> details = new List<ColdMetadataValidateDetailVO>();
			foreach (ColdFieldVO field in metadata.fields)
			{
				ColdMetadataValidateDetailVO detail = new ColdMetadataValidateDetailVO();
				detail.Field = field;
				detail.Kind = MetadataError.None;
				if (field.required && !(field is DocumentFieldVO) && fieldsToValidate[field.name] == null)
				{
					detail.Kind = MetadataError.FieldIsMandatory;
				}
				details.Add(detail);
			}
			return details;
		}

		/// <summary>
		/// Returns the name attribute of the Form tag only when the literal text &lt;Form name=
		/// occurs; otherwise returns an empty string, which BuildDataList stores as MASCARAID.
		/// </summary>
		private string GetFormName(string xmlData)
		{
			if (xmlData.IndexOf("<Form name=") != -1)
			{
				XmlManipulation xmlManipulation = new XmlManipulation(xmlData);
				return xmlManipulation.TagSeekAttribute(xmlData, "Form", "name");
			}
			return string.Empty;
		}

		/// <summary>
		/// Any non-zero InsertInCold value counts as true.
		/// </summary>
		private bool GetInsertInCold(string xmlData)
		{
			XmlManipulation xmlManipulation = new XmlManipulation(xmlData);
			int insertInCold = Convert.ToInt32(xmlManipulation.TagSeek("InsertInCold"));
			return insertInCold != 0;
		}

		/// <summary>
		/// Collects attribute/value pairs from the same first-formulary XMLBody that BuildDataList
		/// reads, keeping only registers whose attribute matches a metadata field name. When
		/// metadata repeats a field name, dict keeps the last field with that name. The collection
		/// is keyed by attribute name, the key ValidateFields looks up.
		/// </summary>
		public NameValueCollection GetColdFieldsFromXMLData(string xmlDataDocument, List<ColdFieldVO> metadataFields)
		{
			IDictionary<string, ColdFieldVO> dict = new Dictionary<string, ColdFieldVO>();
			metadataFields.ForEach(delegate(ColdFieldVO field)
			{
				dict[field.name] = field;
			});
			NameValueCollection nameValueCollection = new NameValueCollection();
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(xmlDataDocument);
			XmlElement documentElement = xmlDocument.DocumentElement;
			foreach (XmlNode groupsNode in documentElement.ChildNodes)
			{
				if (groupsNode.Name == "Groups")
				{
					foreach (XmlNode formulary in groupsNode)
					{
						if (formulary.Name == "Formulary")
						{
							foreach (XmlNode bodyNode in formulary.ChildNodes)
							{
								if (bodyNode.Name == "XMLBody")
								{
									foreach (XmlNode register in bodyNode.ChildNodes)
									{
										if (register.Name != "register")
										{
											continue;
										}
										foreach (XmlNode attributeNode in register.ChildNodes)
										{
											if (attributeNode.Name == "attribute" && dict.TryGetValue(attributeNode.FirstChild.Value, out var value))
											{
												this.AddColdFieldToList(register, nameValueCollection);
											}
										}
									}
									break;
								}
							}
						}
						break;
					}
					break;
				}
			}
			dict.Clear();
			dict = null;
			return nameValueCollection;
		}

		/// <summary>
		/// Uses the last attribute and value children found. A value element without text makes
		/// FirstChild null; that exception is caught and the value becomes an empty string, which
		/// still counts as present for ValidateFields.
		/// </summary>
		private void AddColdFieldToList(XmlNode registerNode, NameValueCollection coldFields)
		{
			string attribute = string.Empty;
			string value = string.Empty;
			foreach (XmlNode childNode in registerNode.ChildNodes)
			{
				if (childNode.Name == "value")
				{
					try
					{
						value = childNode.FirstChild.Value;
					}
					catch
					{
						value = string.Empty;
					}
				}
				else if (childNode.Name == "attribute")
				{
					attribute = childNode.FirstChild.Value;
				}
			}
			coldFields.Add(attribute, value);
		}

		/// <summary>
		/// Splits a complete file into one XMLDataFile string per Formulary, each wrapped in its
		/// own Groups element so the single-formulary readers see it first. For special kinds,
		/// formularies with InsertInCold 0 are skipped, those with IsDanfe 1 go to the returned
		/// list and the rest go to associatedXmlDataList; non-special metadata returns every
		/// formulary. A formulary whose processing throws is dropped.
		/// </summary>
		private List<string> CreateXmlDataList(string completeXmlData, ColdMetadataVO metadata, List<string> associatedXmlDataList)
		{
			List<string> list = new List<string>();
			XDocument xDocument = XDocument.Parse(completeXmlData);
			foreach (XElement groups in xDocument.FindElement("XMLDataFile").FindChildren("Groups"))
			{
				foreach (XElement formulary in groups.FindChildren("Formulary"))
				{
					try
					{
						if (metadata.SpecialKind != 0)
						{
							int insertInCold = Convert.ToInt32(formulary.FindChild("InsertInCold").ValueOrDefault());
							if (insertInCold == 0)
							{
								continue;
							}
							StringBuilder xmlData = new StringBuilder().AppendFormat("<XMLDataFile><Groups>{0}</Groups></XMLDataFile>", formulary.ToString());
							if (Convert.ToInt32(formulary.FindChild("IsDanfe").ValueOrDefault()) == 1)
							{
								list.Add(xmlData.ToString());
							}
							else
							{
								associatedXmlDataList.Add(xmlData.ToString());
							}
						}
						else
						{
							StringBuilder xmlData = new StringBuilder().AppendFormat("<XMLDataFile><Groups>{0}</Groups></XMLDataFile>", formulary.ToString());
							list.Add(xmlData.ToString());
						}
					}
					catch
					{
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Writes cancellations for all items on one connection and transaction, committing once
		/// after the loop, then hands the archived items to CreateColdFileGeneratorRequest. Each
		/// item ends in one of three places: archived when the update touched a row, updatePending
		/// under its full path when it touched none, or filesToUnprocess on an exception. When
		/// throwExceptionForEachItem is set, the exception propagates instead, before the commit.
		/// </summary>
		public void CancelDocumentInCold(ColdConnectionVO coldConnection, ColdMetadataVO metadata, List<InsertProcessVO> toProcess, IDictionary<string, string> filesToUnprocess, IDictionary<string, UpdatePending> updatePending, bool throwExceptionForEachItem)
		{
			ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
			List<InsertProcessVO> archived = new List<InsertProcessVO>();
			ColdFieldVO cancelFieldFromMetadata = this.GetCancelFieldFromMetadata(metadata);
			ColdFieldVO statusFieldFromMetadata = this.GetStatusFieldFromMetadata(metadata);
			IProvider provider = this.GetProvider();
			using (IDbConnection dbConnection = provider.CreateConnection())
			{
				logger.Debug("Abrindo conexão com o banco.");
				provider.OpenConnection(dbConnection);
				IDbTransaction transaction = provider.BeginTransaction(dbConnection);
				IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, dbConnection, transaction);
				coldDAO.DBProvider = provider;
				DataBaseParameters dataBaseParameters = new DataBaseParameters(provider);
				// The command and its parameters are created once and reused; the loop only
				// assigns values by index, so slots 0 to 4 must match the order
				// CreateCancelParameters set up.
				using (IDbCommand command = coldDAO.CreateCancelParameters(cancelFieldFromMetadata, statusFieldFromMetadata, dataBaseParameters, coldConnection))
				{
					cancelFieldFromMetadata = null;
					statusFieldFromMetadata = null;
					foreach (InsertProcessVO item in toProcess)
					{
						logger.Debug("Iniciando processamento de arquivo: " + item.FileName);
						try
						{
							item.DocumentKey = this.GetAccessKeyCancelamento(item.XmlDocument);
							string document = this.CompactDocument(item.XmlDocument);
							HelperXml.GetDocumentNumberFields(item.DocumentKey, out var _, out var _, out var numero, out var autorizacao, out var _);
							// Slot 0 receives 101 for every item. numero must fit Int16 and
							// autorizacao Int32; a value out of range throws and the item takes
							// the exception path.
							dataBaseParameters[0].Value = 101;
							dataBaseParameters[1].Value = document;
							dataBaseParameters[2].Value = Convert.ToInt16(numero);
							dataBaseParameters[3].Value = Convert.ToInt32(autorizacao);
							dataBaseParameters[4].Value = item.DocumentKey;
							int affectedRows = coldDAO.ExecuteCancelCommand(command, dataBaseParameters);
							// The last-interaction update runs whether or not a row was affected.
							coldDAO.UpdateLastInteraction(item.DocumentOID, coldConnection.tablename);
							if (affectedRows > 0)
							{
								logger.Debug("Documento inserido no banco: " + item.FileName);
								if (item.LogDocId > 0 && item.ProcessId > 0)
								{
									MessagesManager.InsertLogMessage(item.ProcessId, item.LogDocId, Messages.CANCELED_DOCUMENT_ARCHIVED, StatusMessages.Sucesso, null);
									this._logDocumentService.SetAllowDelete(item.LogDocId, true);
								}
								archived.Add(item);
							}
							else
							{
								UpdatePending pending = new UpdatePending();
								pending.FullName = Path.Combine(item.Directory, item.FileName);
								updatePending[pending.FullName] = pending;
								logger.InfoFormat("Autorização para o Documento {0} ainda não foi inserida. Movendo documento para a lista de pendências.", item.FileName);
							}
						}
						catch (Exception ex)
						{
							logger.ErrorFormat("Não foi possível inserir cancelamento do arquivo: {0}. Erro reportado: {1}", item.FileName, ex.Message);
							logger.Info(ex.StackTrace);
							if (throwExceptionForEachItem)
							{
								throw ex;
							}
							// Keyed by file name, so items with the same file name share one
							// entry.
							filesToUnprocess[item.FileName] = item.FileName;
						}
					}
				}
				logger.Debug("Confirmando inserções (Commit).");
				provider.CommitTransaction(transaction);
				CreateColdFileGeneratorRequest(coldConnection, archived, logger);
			}
		}
	}
}
