/*
 * Serializes per-job print and formulary settings for CTe and MDFe jobs, and lists of automatic
 * name/value fields, to small XML strings, and rebuilds the job value objects from those strings;
 * it also holds two queries that load job rows from TBNDDJOB. Each Encode method writes a root
 * element wrapping a single fields element, and its Decode counterpart must read back the same
 * element names. Printers and formularies are stored only as numeric ids and are fetched again
 * through servicePrinter and FormularyService on decode. The decoders fill the VO passed in rather
 * than returning a new one, and the queries run on the shared dbConnection and dbTransaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
	public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
	{
		/// <summary>
		/// Produces an indented document shaped as formularycte/fields with one child per setting;
		/// DecodeCTeFormulary looks up these same names, so renaming an element here needs the
		/// matching change there. ContingencyFormularyCTe must be non-null because its Id is read
		/// without a check.
		/// </summary>
		protected string EncodeCTeFormulary(TorrelioCteJobVO torrelioCteJobVO)
		{
			var output = new StringWriter();

			var torrelioXml = new XmlTextWriter(output)
			{
				Formatting = Formatting.Indented
			};
			torrelioXml.WriteStartElement("formularycte");
			torrelioXml.WriteStartElement("fields");

			torrelioXml.WriteElementString("totalPrint", torrelioCteJobVO.TotalPrint.ToString());
			torrelioXml.WriteElementString("initialtag", torrelioCteJobVO.InitialTag);
			torrelioXml.WriteElementString("finaltag", torrelioCteJobVO.FinalTag);

			// A null printer is written as an empty element, which the decoder maps back to null
			// instead of looking up an id.
			torrelioXml.WriteElementString("printerid", torrelioCteJobVO.Printer != null ? torrelioCteJobVO.Printer.id.ToString() : string.Empty);
			torrelioXml.WriteElementString("rawdata", torrelioCteJobVO.RawData);
			torrelioXml.WriteElementString("printercontingencyid", torrelioCteJobVO.PrinterContingency != null ? torrelioCteJobVO.PrinterContingency.id.ToString() : string.Empty);
			torrelioXml.WriteElementString("rawdatacontingency", torrelioCteJobVO.RawDataContingency);
			torrelioXml.WriteElementString("pjlHeaderCTe", torrelioCteJobVO.PjlHeaderCTe);
			torrelioXml.WriteElementString("pjlFooterCTe", torrelioCteJobVO.PjlFooterCTe);

			// Ids of zero or less are written as empty, meaning no contingency formulary: Id 0
			// gives an empty element, Id 12 gives "12".
			torrelioXml.WriteElementString("contingencyFormularyId", torrelioCteJobVO.ContingencyFormularyCTe.Id > 0 ? torrelioCteJobVO.ContingencyFormularyCTe.Id.ToString() : string.Empty);

			torrelioXml.WriteEndElement();
			torrelioXml.WriteEndElement();
			// Close flushes the writer, including the pending end tags, into output; reading
			// output before this could give a truncated document.
			torrelioXml.Close();

			return output.ToString();
		}

		/// <summary>
		/// Fills the given VO from XML produced by EncodeCTeFormulary. Each element is located by
		/// name through FindElement, so document order does not matter, and printers and the
		/// contingency formulary are loaded again from their services rather than restored from the
		/// XML.
		/// </summary>
		private void DecodeCTeFormulary(string xml, TorrelioCteJobVO torrelioCteJobVO)
		{
			var xDoc = XDocument.Parse(xml);

			var totalPrint = xDoc.FindElement("totalPrint").ValueOrDefault();
			var initialTag = xDoc.FindElement("initialtag").ValueOrDefault();
			var finalTag = xDoc.FindElement("finaltag").ValueOrDefault();
			var printerId = xDoc.FindElement("printerid").ValueOrDefault();
			var rawdata = xDoc.FindElement("rawdata").ValueOrDefault();
			var printerContingencyId = xDoc.FindElement("printercontingencyid").ValueOrDefault();
			var rawdataContingency = xDoc.FindElement("rawdatacontingency").ValueOrDefault();
			var pjlHeaderCTe = xDoc.FindElement("pjlHeaderCTe").ValueOrDefault();
			var pjlFooterCTe = xDoc.FindElement("pjlFooterCTe").ValueOrDefault();
			var contingencyFormularyId = xDoc.FindElement("contingencyFormularyId").ValueOrDefault();

			// totalPrint is converted without a blank check, so it must hold an integer here;
			// non-numeric text makes Convert.ToInt32 throw FormatException.
			torrelioCteJobVO.TotalPrint = Convert.ToInt32(totalPrint);
			torrelioCteJobVO.InitialTag = initialTag;
			torrelioCteJobVO.FinalTag = finalTag;

			// Printer ids go through Convert.ToInt16, so values outside -32768..32767 raise
			// OverflowException; an empty id yields a null printer, mirroring the encoder.
			torrelioCteJobVO.Printer = string.IsNullOrEmpty(printerId) ? null : servicePrinter.GetPrinter(Convert.ToInt16(printerId));
			torrelioCteJobVO.RawData = rawdata;
			torrelioCteJobVO.PrinterContingency = string.IsNullOrEmpty(printerContingencyId) ? null : servicePrinter.GetPrinter(Convert.ToInt16(printerContingencyId));
			torrelioCteJobVO.RawDataContingency = rawdataContingency;
			torrelioCteJobVO.PjlHeaderCTe = pjlHeaderCTe;
			torrelioCteJobVO.PjlFooterCTe = pjlFooterCTe;

			// Both an empty value and "0" yield a fresh FormularyCTe, so the property is never
			// null after decoding and a later EncodeCTeFormulary can read its Id.
			torrelioCteJobVO.ContingencyFormularyCTe = (!string.IsNullOrEmpty(contingencyFormularyId) && contingencyFormularyId != "0") ? FormularyService.FindCTeFormularyByCode(Convert.ToInt32(contingencyFormularyId)) : new FormularyCTe();
		}

		/// <summary>
		/// MDFe counterpart of EncodeCTeFormulary under the root formularyMDFe, also storing
		/// portrait and landscape formulary ids for both the normal and the contingency case. All
		/// four formulary properties must be non-null, since their Id is read directly.
		/// </summary>
		protected string EncodeMDFeFormulary(TorrelioMDFeJobVO torrelioMDFeJobVO)
		{
			var output = new StringWriter();

			var torrelioXml = new XmlTextWriter(output)
			{
				Formatting = Formatting.Indented
			};
			torrelioXml.WriteStartElement("formularyMDFe");
			torrelioXml.WriteStartElement("fields");

			torrelioXml.WriteElementString("formularyId", torrelioMDFeJobVO.PortraitFormularyMDFe.Id > 0 ? torrelioMDFeJobVO.PortraitFormularyMDFe.Id.ToString() : string.Empty);
			torrelioXml.WriteElementString("landscapeFormularyId", torrelioMDFeJobVO.LandscapeFormularyMDFe.Id > 0 ? torrelioMDFeJobVO.LandscapeFormularyMDFe.Id.ToString() : string.Empty);
			torrelioXml.WriteElementString("totalPrint", torrelioMDFeJobVO.TotalPrint.ToString());
			torrelioXml.WriteElementString("initialtag", torrelioMDFeJobVO.InitialTag);
			torrelioXml.WriteElementString("finaltag", torrelioMDFeJobVO.FinalTag);

			torrelioXml.WriteElementString("printerid", torrelioMDFeJobVO.Printer != null ? torrelioMDFeJobVO.Printer.id.ToString() : string.Empty);
			torrelioXml.WriteElementString("rawdata", torrelioMDFeJobVO.RawData);
			torrelioXml.WriteElementString("printercontingencyid", torrelioMDFeJobVO.PrinterContingency != null ? torrelioMDFeJobVO.PrinterContingency.id.ToString() : string.Empty);
			torrelioXml.WriteElementString("rawdatacontingency", torrelioMDFeJobVO.RawDataContingency);
			torrelioXml.WriteElementString("pjlHeaderMDFe", torrelioMDFeJobVO.PjlHeaderMDFe);
			torrelioXml.WriteElementString("pjlFooterMDFe", torrelioMDFeJobVO.PjlFooterMDFe);

			// contingencyFormularyId carries the portrait contingency formulary; the landscape one
			// has its own element.
			torrelioXml.WriteElementString("contingencyFormularyId", torrelioMDFeJobVO.PortraitContingencyFormularyMDFe.Id > 0 ? torrelioMDFeJobVO.PortraitContingencyFormularyMDFe.Id.ToString() : string.Empty);
			torrelioXml.WriteElementString("landscapeContingencyFormularyId", torrelioMDFeJobVO.LandscapeContingencyFormularyMDFe.Id > 0 ? torrelioMDFeJobVO.LandscapeContingencyFormularyMDFe.Id.ToString() : string.Empty);

			torrelioXml.WriteEndElement();
			torrelioXml.WriteEndElement();
			torrelioXml.Close();

			return output.ToString();
		}

		/// <summary>
		/// Reads the output of EncodeMDFeFormulary back into the given VO, locating each element by
		/// name.
		/// </summary>
		private void DecodeMDFeFormulary(string xml, TorrelioMDFeJobVO torrelioMDFeJobVO)
		{
			var xDoc = XDocument.Parse(xml);

			var totalPrint = xDoc.FindElement("totalPrint").ValueOrDefault();
			var initialTag = xDoc.FindElement("initialtag").ValueOrDefault();
			var finalTag = xDoc.FindElement("finaltag").ValueOrDefault();
			var printerId = xDoc.FindElement("printerid").ValueOrDefault();
			var rawdata = xDoc.FindElement("rawdata").ValueOrDefault();
			var printerContingencyId = xDoc.FindElement("printercontingencyid").ValueOrDefault();
			var rawdataContingency = xDoc.FindElement("rawdatacontingency").ValueOrDefault();
			var pjlHeaderMDFe = xDoc.FindElement("pjlHeaderMDFe").ValueOrDefault();
			var pjlFooterMDFe = xDoc.FindElement("pjlFooterMDFe").ValueOrDefault();
			var contingencyFormularyId = xDoc.FindElement("contingencyFormularyId").ValueOrDefault();
			var portraitFormularyId = xDoc.FindElement("formularyId").ValueOrDefault();
			var landscapeContingencyFormularyId = xDoc.FindElement("landscapeContingencyFormularyId").ValueOrDefault();
			var landscapeFormularyId = xDoc.FindElement("landscapeFormularyId").ValueOrDefault();

			// A blank totalPrint becomes 0 instead of being passed to Convert.ToInt32.
			torrelioMDFeJobVO.TotalPrint = string.IsNullOrWhiteSpace(totalPrint) ? 0 : Convert.ToInt32(totalPrint);
			torrelioMDFeJobVO.InitialTag = initialTag;
			torrelioMDFeJobVO.FinalTag = finalTag;

			torrelioMDFeJobVO.Printer = string.IsNullOrEmpty(printerId) ? null : servicePrinter.GetPrinter(Convert.ToInt16(printerId));
			torrelioMDFeJobVO.RawData = rawdata;
			torrelioMDFeJobVO.PrinterContingency = string.IsNullOrEmpty(printerContingencyId) ? null : servicePrinter.GetPrinter(Convert.ToInt16(printerContingencyId));
			torrelioMDFeJobVO.RawDataContingency = rawdataContingency;
			torrelioMDFeJobVO.PjlHeaderMDFe = pjlHeaderMDFe;
			torrelioMDFeJobVO.PjlFooterMDFe = pjlFooterMDFe;

			// Empty ids give a fresh FormularyMDFe, never null; unlike the CTe decoder, a value of
			// "0" is still sent to the lookup.
			torrelioMDFeJobVO.PortraitContingencyFormularyMDFe = string.IsNullOrEmpty(contingencyFormularyId) ? new FormularyMDFe() : FormularyService.FindMDFeFormularyByCode(Convert.ToInt32(contingencyFormularyId));
			torrelioMDFeJobVO.PortraitFormularyMDFe = string.IsNullOrEmpty(portraitFormularyId) ? new FormularyMDFe() : FormularyService.FindMDFeFormularyByCode(Convert.ToInt32(portraitFormularyId));
			// Landscape formularies are only reloaded in a central ambient; otherwise the two
			// landscape properties keep whatever the VO held before this call, and
			// EncodeMDFeFormulary will write those values out.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
			{
				torrelioMDFeJobVO.LandscapeContingencyFormularyMDFe = string.IsNullOrEmpty(landscapeContingencyFormularyId) ? new FormularyMDFe() : FormularyService.FindMDFeFormularyByCode(Convert.ToInt32(landscapeContingencyFormularyId));
				torrelioMDFeJobVO.LandscapeFormularyMDFe = string.IsNullOrEmpty(landscapeFormularyId) ? new FormularyMDFe() : FormularyService.FindMDFeFormularyByCode(Convert.ToInt32(landscapeFormularyId));
			}


		}

		/// <summary>
		/// Writes automaticfields/fields with a total attribute equal to the list count, then one
		/// field element per entry holding name followed by value. DecodeAutomaticFields relies on
		/// both the count and that child order, reading by position rather than by element name;
		/// two entries give total="2" and two field elements.
		/// </summary>
		protected string EncodeAutomaticFields(List<AutomaticField> list)
		{
			var output = new StringWriter();
			var torrelioXml = new XmlTextWriter(output);
			torrelioXml.Formatting = Formatting.Indented;
			torrelioXml.WriteStartElement("automaticfields");
			torrelioXml.WriteStartElement("fields");
			torrelioXml.WriteAttributeString("total", list.Count.ToString());
			foreach (var automaticField in list)
			{
				torrelioXml.WriteStartElement("field");
				torrelioXml.WriteElementString("name", automaticField.Name);
				torrelioXml.WriteElementString("value", automaticField.Value);
				torrelioXml.WriteEndElement();
			}
			torrelioXml.WriteEndElement();
			torrelioXml.WriteEndElement();
			torrelioXml.Close();
			return output.ToString();
		}

		/// <summary>
		/// Rebuilds the AutomaticField list in document order. The loop runs exactly total times,
		/// so the attribute must match the number of field elements; a surplus or shortage leaves
		/// the reader on an unexpected node and the next ReadStartElement or ReadEndElement throws
		/// XmlException.
		/// </summary>
		public List<AutomaticField> DecodeAutomaticFields(string xml)
		{
			List<AutomaticField> list = new List<AutomaticField>();
			var decoding = new StringReader(xml);
			using (XmlTextReader reader = new XmlTextReader(decoding))
			{
				// A document with a DOCTYPE fails with XmlException, and whitespace nodes are
				// skipped so the Read calls land directly on elements.
				reader.DtdProcessing = DtdProcessing.Prohibit;
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.ReadStartElement("automaticfields");
				// ReadStartElement has moved past the root, so the reader sits on the fields
				// element and the indexer reads its total attribute; this must happen before the
				// next ReadStartElement advances past it.
				int total = int.Parse(reader["total"]);
				reader.ReadStartElement("fields");
				for (int i = 0; i < total; i++)
				{
					AutomaticField automaticField = new AutomaticField();
					reader.ReadStartElement("field");
					// ReadElementContentAsString consumes the whole element and moves on, so the
					// second call reads value; swapping the order in the encoder would swap the
					// two properties.
					automaticField.Name = reader.ReadElementContentAsString();
					automaticField.Value = reader.ReadElementContentAsString();
					reader.ReadEndElement();
					list.Add(automaticField);
				}
				reader.ReadEndElement();
				try
				{
					// Closes the root; any exception from this last step is discarded, so the list
					// already built is still returned.
					reader.ReadEndElement();
				}
				catch
				{
				}
			}
			return list;
		}

		/// <summary>
		/// Loads job rows joined to their thread row, optionally filtered by job id and thread id.
		/// Passing InitField.iNumberOpt for an argument drops that filter, and passing it for both
		/// returns every joined job. events chooses the job column matched against TBTHREADJOB.ID:
		/// EVENTEXECUTORID when true, THREADID otherwise.
		/// </summary>
		public DataSet GetTorrelioJob(int id, int threadid, bool events)
		{
			string queryString = @"SELECT JOB.ID, JOB.JOBNAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.KIND, JOB.FILESIZE, JOB.THREADID, JOB.PJLHEADERDATA, JOB.PJLFOOTERDATA, JOB.INPUTCONNECTIONID, JOB.NDDLINKCOMPONENTID,
                    JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, JOB.ETIMEOUT, JOB.FORMULARYSETTINGSID, JOB.CTEFORMULARYXML, JOB.ENCODETYPEID, JOB.GROUPED, JOB.B2BEMAILACCOUNTID,
                    JOB.B2BBODYSUBJECTID, TJ.ID AS THREADID, TJ.NAME AS THREADNAME, TJ.PRIORITY AS THREADPRIORITY, JOB.DYNAMICFIELDID, JOB.CLEARABLEFIELDSID, JOB.USEONLYFORMSOUTPUT, JOB.INTEGRATIONID, JOB.VALIDATEDOCUMENTSBEFORESEND,
                    JOB.USEMEDICALSUMMARYLINE, JOB.IGNOREFIRSTMEDICALLINE, JOB.AUTOMATICPRINTFORCANCEL, JOB.CONTINGENCYTYPE, JOB.NOTPRINTDETVAG, JOB.HIDEREMDOCUMENTS, JOB.SENDPDFWITHXML ,JOB.SENDOTHERDOCSWITHPDF,
                    JOB.USEERRORINTEGRATION, JOB.RETURNRECEIPTTIMEOUT, JOB.CERTNAME, JOB.AUTOMATENULLIFY, JOB.AUTOMATECANINU, JOB.AUTOMATECONTINGDOCGEN,
                    JOB.REUSESERIENDOC, JOB.IGNOREMEDICAL, JOB.SENDTIMEOUT, JOB.FORMATFIELDSID, JOB.AUTOMATECONTINGDOCGENRET, JOB.JOBKEY, JOB.FILEFINALTAG,
                    JOB.SEQUENTIALPRINT, JOB.IGNOREKEYCHANGES, JOB.ENTRYXML ,JOB.ENTRYEXECUTORID, JOB.CREATEALLPRODUCTSLINE, JOB.CONFIGXML,
                    JOB.JOBKEYEVENTS, JOB.EVENTEXECUTORID, JOB.SVCCONNECTIONID, JOB.MDFEFORMULARYSETTINGSID, JOB.MDFEFORMULARYXML, JOB.VERSIONDLL, JOB.ADDITIONALDATAAUTOMATICFIELDS, JOB.EXPORTFILEFORMATID, JOB.FORMULARYTYPE, 
                    JOB.FORMULARYLANDSCAPESETTINGSID, JOB.CTELANDSCAPEFORMULARYXML, JOB.CONTINGENCYJUSTIFICATION,JOB.USESYNCWS, JOB.POWERBICONFIG
                FROM TBNDDJOB JOB
                INNER JOIN TBTHREADJOB TJ ON JOB.{0} = TJ.ID ";
			var onWhere = string.Empty;
			if (id != InitField.iNumberOpt)
			{
				// Every condition starts with "AND " so the first four characters can be cut off
				// uniformly when building the WHERE clause.
				onWhere = onWhere + "AND JOB.ID = " + id + " ";
			}

			if (threadid != InitField.iNumberOpt)
			{
				onWhere = onWhere + "AND TJ.ID = " + threadid + " ";
			}

			// Example: id 5 and threadid 3 give "AND JOB.ID = 5 AND TJ.ID = 3 ", which becomes "
			// WHERE JOB.ID = 5 AND TJ.ID = 3 ".
			queryString += onWhere.Length > 0 ? " WHERE " + onWhere.Substring(4, onWhere.Length - 4) : string.Empty;

			queryString = queryString ?? "";
			// The WHERE text is appended before formatting; {0} is the only placeholder and is
			// replaced by the join column name.
			queryString = string.Format(queryString, events ? "EVENTEXECUTORID" : "THREADID");

			var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryString);

			return CleanConfigXmlFromDataSet(result);
		}

		/// <summary>
		/// Returns jobs of the given kinds that have an email account to send with, building a
		/// typed VO per row according to its KIND. EntryNFe, EntryCTe and EntryCTeOS rows go
		/// through FillTORRELIOEntryJob, all other kinds through FillTORRELIOJob.
		/// </summary>
		public List<TorrelioJobVO> GetAllActiveTorrelioJobsByKind(int[] jobKind)
		{
			string query = @"
             SELECT 
                JOB.ID, 
                JOB.JOBNAME, 
                JOB.SEQUENTIALCONTROL, 
                JOB.LOTSIZE, 
                JOB.KIND, 
                JOB.FILESIZE, 
                JOB.THREADID, 
                JOB.PJLHEADERDATA, 
                JOB.PJLFOOTERDATA, 
                JOB.INPUTCONNECTIONID, 
                JOB.NDDLINKCOMPONENTID,
                JOB.FILEINTEGRATION, 
                JOB.AUTOMATICFIELDS, 
                JOB.ETIMEOUT, 
                JOB.FORMULARYSETTINGSID, 
                JOB.CTEFORMULARYXML, 
                JOB.ENCODETYPEID, 
                JOB.GROUPED, 
                JOB.B2BEMAILACCOUNTID,
                JOB.B2BBODYSUBJECTID, 
                JOB.DYNAMICFIELDID, 
                JOB.CLEARABLEFIELDSID, 
                JOB.USEONLYFORMSOUTPUT, 
                JOB.INTEGRATIONID, 
                JOB.VALIDATEDOCUMENTSBEFORESEND,
                JOB.USEMEDICALSUMMARYLINE, 
                JOB.IGNOREFIRSTMEDICALLINE, 
                JOB.AUTOMATICPRINTFORCANCEL, 
                JOB.CONTINGENCYTYPE, 
                JOB.NOTPRINTDETVAG, 
                JOB.HIDEREMDOCUMENTS, 
                JOB.SENDPDFWITHXML,
                JOB.SENDOTHERDOCSWITHPDF,
                JOB.USEERRORINTEGRATION, 
                JOB.RETURNRECEIPTTIMEOUT, 
                JOB.CERTNAME, 
                JOB.AUTOMATENULLIFY, 
                JOB.AUTOMATECANINU, 
                JOB.AUTOMATECONTINGDOCGEN,
                JOB.REUSESERIENDOC, 
                JOB.IGNOREMEDICAL, 
                JOB.SENDTIMEOUT, 
                JOB.FORMATFIELDSID, 
                JOB.AUTOMATECONTINGDOCGENRET, 
                JOB.JOBKEY, 
                JOB.FILEFINALTAG,
                JOB.SEQUENTIALPRINT, 
                JOB.IGNOREKEYCHANGES, 
                JOB.ENTRYXML,
                JOB.ENTRYEXECUTORID, 
                JOB.CREATEALLPRODUCTSLINE, 
                JOB.CONFIGXML,
                JOB.JOBKEYEVENTS, 
                JOB.EVENTEXECUTORID, 
                JOB.SVCCONNECTIONID, 
                JOB.MDFEFORMULARYSETTINGSID, 
                JOB.MDFEFORMULARYXML, 
                JOB.VERSIONDLL, 
                JOB.ADDITIONALDATAAUTOMATICFIELDS, 
                JOB.EXPORTFILEFORMATID, 
                JOB.USESYNCWS,
                JOB.POWERBICONFIG,
                JOB.JOBKEYRECEPCAO,
                JOB.FORMULARYTYPE, 
                JOB.FORMULARYLANDSCAPESETTINGSID, 
                JOB.CTELANDSCAPEFORMULARYXML
             FROM 
                TBNDDJOB JOB
             WHERE 
                JOB.KIND IN ({0}){1}";

			// {0} becomes the comma-separated kinds, so {1, 4} gives IN (1,4). SQL binds AND
			// tighter than OR, so the filter reads as (KIND in the list and THREADID not null) or
			// (ENTRYEXECUTORID not null and KIND other than 9).
			query = string.Format(query, string.Join(",", jobKind), " and JOB.THREADID IS NOT NULL OR JOB.ENTRYEXECUTORID IS NOT NULL AND JOB.KIND NOT IN (9)");

			var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
			var lista = new List<TorrelioJobVO>();
			foreach (DataRow dr in result.Tables[0].Rows)
			{
				var kind = (TorrelioJobType)Convert.ToInt16(dr["KIND"]);
				switch (kind)
				{
					case TorrelioJobType.EntryNFe:
						var dto = FillTORRELIOEntryJob(dr);
						// Entry jobs qualify with either their own B2B account or an events
						// notification account in their XMLConfig; the null-conditional chain
						// treats a missing config as not qualifying.
						if (dto.B2BEmailAccountId > 0 || ((TorrelioEntryNFeJobVO)dto)?.XMLConfig?.EventsNotificationsEmailAccountId > 0)
							lista.Add(dto);
						break;
					case TorrelioJobType.EntryCTe:
						var dtoCte = FillTORRELIOEntryJob(dr);
						if (dtoCte.B2BEmailAccountId > 0 || ((TorrelioEntryCTeJobVO)dtoCte)?.XMLConfig?.EventsNotificationsEmailAccountId > 0)
							lista.Add(dtoCte);
						break;
					case TorrelioJobType.EntryCTeOS:
						var dtoPerson = FillTORRELIOEntryJob(dr);
						if (dtoPerson.B2BEmailAccountId > 0 || ((TorrelioEntryCTeOSJobVO)dtoPerson)?.XMLConfig?.EventsNotificationsEmailAccountId > 0)
							lista.Add(dtoPerson);
						break;

					// Other kinds fall back to the global B2B account when they have none, and
					// that id is written onto the VO before it is added. Any exception while
					// filling or casting such a row skips it, whereas exceptions in the entry
					// branches propagate to the caller.
					default:
						try
						{
							var dtoItem = (TORRELIOEletronicJobVO)FillTORRELIOJob(dr, null, false);

							if (dtoItem.B2BEmailAccountId > 0)
								lista.Add(dtoItem);
							else
							{
								if (GeneralSettings.Instance.B2BConfig != null && GeneralSettings.Instance.B2BConfig.EmailAccountId > 0)
								{
									dtoItem.B2BEmailAccountId = GeneralSettings.Instance.B2BConfig.EmailAccountId;
									lista.Add(dtoItem);
								}
							}
						}
						catch
						{

						}

						break;

				}
			}

			// Rows that match no account check are left out, so the list can be empty even when
			// the query returned rows.
			return lista;
		}
	}
}
