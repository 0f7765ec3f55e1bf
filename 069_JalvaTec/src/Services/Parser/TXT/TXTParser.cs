/*
 * Converts a delimited text document into one or more XML strings for NFe, CTe or MDFe processing,
 * and records which operation that XML is for. Parser first calls CreateTransformEngine, which
 * reads the job type, the output connection and the text itself to choose the engine class and
 * fill its automatic fields. Parser then branches on the job type and on a suffix in DocumentPath.
 * In each branch it may validate the text, transforms it, and splits or wraps the resulting XML
 * into the xmlData list. getVersion and getAmbientType pull single fields out of the raw text, and
 * ReduceInfAdFiscoTagFromTXT shortens one field before NFe validation. Callers set Document,
 * DocumentPath and TorrelioJob before calling Parser, then read xmlData, ProcessorType and
 * ConversionErrors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Oblato.Parser;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.Services.Parser.TXT
{
	/// <summary>
	/// Holds the inputs and outputs of one conversion as properties. Each Parser call replaces
	/// xmlData and ConversionErrors and sets ProcessorType, so concurrent calls on one instance
	/// would overwrite each other's results.
	/// </summary>
	public class TXTParser : IParser
	{
		#region Propriedades

		/// <summary>
		/// Write-only switch. It forces VerifyText on the NFe, CTe and MDFe send paths and on the
		/// MDFe event path, even when the job's own ValidateDocumentsBeforeSend is off.
		/// </summary>
		public bool ValidateSendDocuments { private get; set; }
		/// <summary>
		/// Propriedade com a classe de erro de conversão.
		/// </summary>
		public List<TransformError> ConversionErrors { get; private set; }
		public List<FormularyVO> Formularys { get; set; }
		/// <summary>
		/// The suffix in this path, such as "-ped-can.txt" or "-cons.txt", selects the operation
		/// branch in Parser. For NFe, filter, CTe and MDFe jobs the checks use IndexOf(...) &gt; 0,
		/// so a suffix found only at position 0 does not count.
		/// </summary>
		public string DocumentPath { get; set; }
		/// <summary>
		/// Raw text handed to CreateTransformEngine. It becomes the engine's StringTxt and is also
		/// scanned directly by getVersion and getAmbientType.
		/// </summary>
		public string Document { get; set; }
		public string DocumentUser { get; set; }
		public string DocumentData { get; set; }
		/// <summary>
		/// Its runtime type decides both the engine class in CreateTransformEngine and the outer
		/// branch in Parser. Most branches cast it to a concrete job type or read its output
		/// connection as a concrete connection type.
		/// </summary>
		public TorrelioJobVO TorrelioJob { get; set; }
		/// <summary>
		/// Output of Parser. It is recreated empty on each call, then filled with one XML string
		/// per document, request or key produced by the chosen branch.
		/// </summary>
		public List<string> xmlData { get; set; }
		/// <summary>
		/// Set by Parser so the caller knows which send, cancel, consult, event or other operation
		/// the strings in xmlData belong to.
		/// </summary>
		public ProcessorEnum ProcessorType { get; set; }
		#endregion

		/// <summary>
		/// Builds xmlData from Document. Most branches follow the same order: an optional
		/// VerifyText, then TransformTextToXml only if ListError is still empty, then a second
		/// ListError check because the transform can add errors of its own. Only after that are
		/// results added.
		/// </summary>
		public void Parser()
		{
			// Default operation taken from the job type alone. Most branches below overwrite it
			// once the file suffix is known. Entry jobs whose path matches the -list, -down, -dfe
			// or -print branch keep this default.
			if (TorrelioJob is Business.TorrelioJob.TorrelioFilterJobVO)
			{
				ProcessorType = ProcessorEnum.FilterSend;
			}
			else if (TorrelioJob is TorrelioEntryMDFeJobVO)
			{
				ProcessorType = ProcessorEnum.MDFeSend;
			}
			else
			{
				ProcessorType = ProcessorEnum.NFeSend;
			}

			// One reader instance serves every branch that splits a batch into single documents
			// through ExecuteXMLReader and Read.
			Oblato.Parser.XmlManipulation xmlManipulation = new XmlManipulation();
			xmlData = new List<string>();

			string inputData = Document;
			// This must run before any use of Parans below. The engine comes back with
			// InsertAutomaticFields and the automatic values already set, and the branches may
			// then overwrite AutomaticVersion with a connection-specific header version.
			var txtengine = CreateTransformEngine(inputData);

			// CreateTransformEngine returns null for filter jobs whose text does not start with
			// "0000" and the separator, or has fewer than two lines. The call then ends with an
			// empty xmlData and an empty error list.
			if (txtengine == null)
			{
				this.ConversionErrors = new List<TransformError>();
				return;
			}

			// NFe and filter jobs share this branch. Most connection-based settings inside it are
			// guarded by a TorrelioNfeJobVO check, so filter jobs skip them.
			if (TorrelioJob is TorrelioNfeJobVO || TorrelioJob is TorrelioFilterJobVO)
			{
				if (TorrelioJob is TorrelioNfeJobVO)
				{
					// The ERP state code is passed to the engine only for NFe jobs; for filter
					// jobs ERPUfCode is left unchanged.
					txtengine.Parans.ERPUfCode = ((TorrelioNfeJobVO)TorrelioJob).ERPState;
				}

				// "-ped-inu.txt" is not a substring of "-ped-can-inu.txt", so checking it first
				// does not capture cancel-or-nullify files.
				if (this.DocumentPath.IndexOf("-ped-inu.txt") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						// Nullification uses the connection's CabNullify header version as the
						// automatic version, replacing the receipt version set in
						// CreateTransformEngine.
						if (TorrelioJob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((NfeConnectionVO)((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabNullify;
					}

					ProcessorType = ProcessorEnum.NFeNullify;

					if (TorrelioJob is TORRELIOEletronicJobVO && ((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
						txtengine.VerifyText(TransformEngineEnum.XMLINU);

					// A nullification whose transform adds errors puts nothing in xmlData, because
					// of the second ListError check below.
					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLINU).ToString());

						if (txtengine.ListError.Count == 0)
							xmlData.Add(xmlResult);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-can.txt") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (TorrelioJob is TorrelioNfeJobVO)
						{
							if (((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
								txtengine.Parans.AutomaticVersion = ((NfeConnectionVO)((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabCanceling;
						}
					}

					// A filter job's cancel file keeps the FilterSend operation rather than
					// NFeCancel.
					if (TorrelioJob is TorrelioFilterJobVO)
						ProcessorType = ProcessorEnum.FilterSend;
					else
						ProcessorType = ProcessorEnum.NFeCancel;

					// Filter jobs always validate cancel text; NFe jobs do so only when
					// ValidateDocumentsBeforeSend is on.
					if (TorrelioJob is TorrelioFilterJobVO || (TorrelioJob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)TorrelioJob).ValidateDocumentsBeforeSend))
						txtengine.VerifyText(TransformEngineEnum.XMLCAN);

					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCAN).ToString());

						if (txtengine.ListError.Count == 0)
							xmlData.Add(xmlResult);
						else
						{
							// This runs when the transform failed, no validation ran beforehand,
							// and the job asks for error integration. The engine is reset with
							// RestartValues and the text is verified, so ConversionErrors reflects
							// a VerifyText pass.
							if (TorrelioJob is TorrelioNfeJobVO && !((TorrelioNfeJobVO)TorrelioJob).ValidateDocumentsBeforeSend && ((TorrelioNfeJobVO)TorrelioJob).GenerateErrorIntegration)
							{
								txtengine.RestartValues();
								txtengine.VerifyText(TransformEngineEnum.XMLCAN);
							}
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-cons.txt") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (TorrelioJob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((NfeConnectionVO)((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabConsultation;
					}

					ProcessorType = ProcessorEnum.NFeConsult;

					// Consultation text is transformed without VerifyText and without checking
					// ListError first. Any errors still reach ConversionErrors at the end.
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCONS).ToString());

					// tpConsulta is read once from the whole result and reused for every key
					// below.
					string tpConsulta = xmlManipulation.TagSeek(xmlResult, "tpConsulta");

					// Each "nfe" element under "consulta" becomes its own request built with the
					// NFe output connection, so a file listing three keys yields three strings.
					// The cast below needs the job to have a link component with an NFe output
					// connection.
					xmlManipulation.ExecuteXMLReader(xmlResult, "consulta", "nfe");
					while (xmlManipulation.Read())
					{
						string xmlStr = HelperXml.CreateXmlConsult((NfeConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection, xmlManipulation.XMLResult, tpConsulta);

						xmlData.Add(xmlStr);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-can-inu.txt") > 0)
				{
					// Cancel-or-nullify sets no automatic version here, so AutomaticVersion keeps
					// the value from CreateTransformEngine.
					ProcessorType = ProcessorEnum.NFeCancelOrInut;

					if (((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
						txtengine.VerifyText(TransformEngineEnum.XMLCANINU);

					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCANINU).ToString());

						if (txtengine.ListError.Count == 0)
							xmlData.Add(xmlResult);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-abort.txt") > 0)
				{
					// Abort text is transformed without a prior VerifyText. Each "chave" element
					// in the result is wrapped in its own <abort><chave>…</chave></abort> string.
					ProcessorType = ProcessorEnum.NFeAbort;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLABT).ToString());

					if (txtengine.ListError.Count == 0)
					{
						xmlManipulation.ExecuteXMLReader(xmlResult, "abort", "chave");
						while (xmlManipulation.Read())
						{
							xmlData.Add(@"<abort><chave>" + xmlManipulation.XMLResult + "</chave></abort>");
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-ajuste.txt") > 0)
				{
					ProcessorType = ProcessorEnum.NFeAdjust;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLADJ).ToString());
					if (txtengine.ListError.Count == 0)
					{
						XDocument xDoc = XDocument.Parse(xmlResult);

						// One status value is shared by every adjust request. When it is empty,
						// the integrarStatusFinal element is left out.
						var statusFinal = xDoc.FindElement("integrarStatusFinal").ValueOrDefault();
						
						// Blank keys are skipped. For keys K1 and K2 with status S, xmlData gets
						// "<ajustar><chave>K1</chave><integrarStatusFinal>S</integrarStatusFinal></ajustar>"
						// and the same string for K2.
						foreach (var element in xDoc.FindElements("chave").Where(x => !string.IsNullOrWhiteSpace(x.ValueOrDefault())))
						{
							StringBuilder sb = new StringBuilder();
							sb.AppendFormat(@"<ajustar><chave>{0}</chave>", element.ValueOrDefault());

							if (!string.IsNullOrEmpty(statusFinal))
							{
								sb.AppendFormat(@"<integrarStatusFinal>{0}</integrarStatusFinal>", statusFinal);
							}

							sb.Append("</ajustar>");
							xmlData.Add(sb.ToString());
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-evt.txt") > 0)
				{
					ProcessorType = ProcessorEnum.NFeEvent;

					// Only NFe jobs get the CabEvents version and the optional VerifyText. Filter
					// event files go straight to the transform.
					if (TorrelioJob is TorrelioNfeJobVO)
					{
						if (txtengine.Parans.InsertAutomaticFields)
						{
							if (((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
								txtengine.Parans.AutomaticVersion = ((NfeConnectionVO)((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabEvents;
						}

						if (((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
							txtengine.VerifyText(TransformEngineEnum.XMLEVENT);
					}

					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLEVENT).ToString());
						if (txtengine.ListError.Count == 0)
						{
							// Each "evento" element becomes one entry in xmlData.
							xmlManipulation.ExecuteXMLReader(xmlResult, "evento", "evento", true);
							while (xmlManipulation.Read())
							{
								xmlData.Add(xmlManipulation.XMLResult);
							}
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-bol.txt") > 0)
				{
					// Boleto text is transformed without validation, and each "boletos" element
					// becomes one entry.
					ProcessorType = ProcessorEnum.BoletoNFe;
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLBoleto).ToString());

					if (txtengine.ListError.Count == 0)
					{
						xmlManipulation.ExecuteXMLReader(xmlResult, "boletos", "boletos", true);
						while (xmlManipulation.Read())
						{
							xmlData.Add(xmlManipulation.XMLResult);
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-recopi.txt") > 0)
				{
					ProcessorType = ProcessorEnum.NFERecopi;
					// Unlike the other branches, Recopi text is transformed before VerifyText
					// runs, so the ListError check below sees errors from both passes.
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLRECOPI).ToString());
					if (((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
						txtengine.VerifyText(TransformEngineEnum.XMLRECOPI);
					// Without errors, each Solicitacao element is wrapped alone in the
					// ListaSolicitacoes root from lote, giving one request per solicitation. With
					// errors, the whole transformed XML is added unsplit.
					if (txtengine.ListError.Count == 0)
					{
						string lote = "<ListaSolicitacoes xmlns=\"http://www.fazenda.sp.gov.br/\">{0}</ListaSolicitacoes>";
						var xDoc = XDocument.Parse(xmlResult);
						var solicitacoes = xDoc.FindElements("Solicitacao");
						foreach (var solicitacao in solicitacoes)
						{
							var xml = string.Format(lote, solicitacao.ToString());
							xmlData.Add(xml);
						}
					}
					else
					{
						xmlData.Add(xmlResult);
					}
				}
				else
				{
					// Default branch, covering NFe send and every filter file whose suffix matched
					// none of the checks above.
					if (txtengine.Parans.InsertAutomaticFields)
					{
						// A filter job's version comes from the "0000" record of its own text
						// through getVersion. An NFe job uses the connection's CabReceipt.
						if (TorrelioJob is TorrelioFilterJobVO)
							txtengine.Parans.AutomaticVersion = getVersion(inputData);
						else if (((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((NfeConnectionVO)((TorrelioNfeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabReceipt;
					}

					if (TorrelioJob is TorrelioFilterJobVO)
						ProcessorType = ProcessorEnum.FilterSend;
					else
						ProcessorType = ProcessorEnum.NFeSend;

					// ReduceInfAdFiscoTagFromTXT must run before VerifyText and
					// TransformTextToXml, because it rewrites the StringTxt that both of them
					// read.
					if (TorrelioJob is TorrelioNfeJobVO)
					{
						ReduceInfAdFiscoTagFromTXT(txtengine);
						if (((TorrelioNfeJobVO)TorrelioJob).ValidateDocumentsBeforeSend || this.ValidateSendDocuments)
							txtengine.VerifyText(TransformEngineEnum.XML);
					}

					string xmlResult = string.Empty;
					if (txtengine.ListError.Count == 0)
					{
						xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XML).ToString());

						// On transform errors, every "<enviNFe" is stripped from the result. The
						// string stays non-empty, so the split step below still runs on the
						// altered text.
						if (txtengine.ListError.Count > 0)
						{
							xmlResult = xmlResult.Replace("<enviNFe", "");
							if (TorrelioJob is TorrelioNfeJobVO && !((TorrelioNfeJobVO)TorrelioJob).ValidateDocumentsBeforeSend && ((TorrelioNfeJobVO)TorrelioJob).GenerateErrorIntegration)
							{
								txtengine.RestartValues();
								txtengine.VerifyText(TransformEngineEnum.XML);
							}
						}
					}

					// xmlResult stays empty when validation failed before the transform, so
					// nothing is added in that case.
					if (!string.IsNullOrEmpty(xmlResult))
					{
						// Each "NFe" element inside "enviNFe" becomes its own entry, so a batch of
						// several notes yields several strings.
						xmlManipulation.ExecuteXMLReader(xmlResult, "enviNFe", "NFe", true);
						while (xmlManipulation.Read())
						{
							string xml = xmlManipulation.XMLResult;

							xmlData.Add(xml);
						}
					}
				}
			}
			else if (TorrelioJob is TorrelioCteJobVO)
			{
				// The CTe branch follows the NFe one but uses CTe connection header versions and
				// CTe operation codes. Every connection cast here targets CteConnectionVO.
				if (this.DocumentPath.IndexOf("-ped-inu.txt") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((CteConnectionVO)((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabNullify;
					}
					ProcessorType = ProcessorEnum.CTeNullify;

					if (((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
						txtengine.VerifyText(TransformEngineEnum.XMLINU);

					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLINU).ToString());

						if (txtengine.ListError.Count == 0)
							xmlData.Add(xmlResult);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-can.txt") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((CteConnectionVO)((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabCanceling;
					}

					ProcessorType = ProcessorEnum.CTeCancel;

					if (((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
						txtengine.VerifyText(TransformEngineEnum.XMLCAN);

					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCAN).ToString());

						if (txtengine.ListError.Count == 0)
							xmlData.Add(xmlResult);
						else
						{
							// Same reset-and-verify step as the NFe cancel branch, with the flags
							// read through TORRELIOEletronicJobVO.
							if (!((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend && ((TORRELIOEletronicJobVO)TorrelioJob).GenerateErrorIntegration)
							{
								txtengine.RestartValues();
								txtengine.VerifyText(TransformEngineEnum.XMLCAN);
							}
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-cons.txt") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((CteConnectionVO)((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabConsultation;
					}

					ProcessorType = ProcessorEnum.CTeConsult;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCONS).ToString());

					string tpConsulta = xmlManipulation.TagSeek(xmlResult, "tpConsulta");

					xmlManipulation.ExecuteXMLReader(xmlResult, "consulta", "cte");
					while (xmlManipulation.Read())
					{
						// Each "cte" element under "consulta" becomes one request, built with the
						// CTe output connection and the shared tpConsulta.
						string xmlStr = HelperXml.CreateXmlConsultCTe((CteConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection, xmlManipulation.XMLResult, tpConsulta);

						xmlData.Add(xmlStr);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-can-inu.txt") > 0)
				{
					ProcessorType = ProcessorEnum.CTeCancelOrInut;

					if (((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
						txtengine.VerifyText(TransformEngineEnum.XMLCANINU);

					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCANINU).ToString());

						if (txtengine.ListError.Count == 0)
							xmlData.Add(xmlResult);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-abort.txt") > 0)
				{
					ProcessorType = ProcessorEnum.CTeAbort;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLABT).ToString());

					if (txtengine.ListError.Count == 0)
					{
						xmlManipulation.ExecuteXMLReader(xmlResult, "abort", "chave");
						while (xmlManipulation.Read())
						{
							xmlData.Add(@"<abort><chave>" + xmlManipulation.XMLResult + "</chave></abort>");
						}
					}
				}
				else
				{
					// CTe send uses the connection's CabSynchronous version.
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((CteConnectionVO)((TorrelioCteJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabSynchronous;
					}

					ProcessorType = ProcessorEnum.CTeSend;

					if (((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend || this.ValidateSendDocuments)
						txtengine.VerifyText(TransformEngineEnum.XML);

					string xmlResult = string.Empty;
					if (txtengine.ListError.Count == 0)
					{
						xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XML).ToString());

						if (txtengine.ListError.Count > 0)
						{
							// On transform errors, every "<enviCTe" is stripped, and the split
							// below still runs over the altered text.
							xmlResult = xmlResult.Replace("<enviCTe", "");
							if (!((TORRELIOEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend && ((TORRELIOEletronicJobVO)TorrelioJob).GenerateErrorIntegration)
							{
								txtengine.RestartValues();
								txtengine.VerifyText(TransformEngineEnum.XML);
							}
						}
					}

					if (!string.IsNullOrEmpty(xmlResult))
					{
						xmlManipulation.ExecuteXMLReader(xmlResult, "enviCTe", "CTe", true);
						while (xmlManipulation.Read())
						{
							string xml = xmlManipulation.XMLResult;

							xmlData.Add(xml);
						}
					}
				}
			}
			else if (TorrelioJob is TorrelioEntryJobVO)
			{
				// Entry jobs match suffixes with Contains, so a match at any position counts. Only
				// the first matching branch runs, and a path matching none adds nothing.
				if (this.DocumentPath.Contains("-ped-evt.txt"))
				{
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLEVENT).ToString());
					// The event family is read from the generated XML: "<eventoCTe" wins, then
					// "<eventoMDFe", and anything else is treated as an NFe event. The same tag
					// names both the root and the elements to split.
					string tag = xmlResult.Contains("<eventoCTe") ? "eventoCTe" : xmlResult.Contains("<eventoMDFe") ? "eventoMDFe" : "evento";
					ProcessorType = tag.Equals("eventoCTe") ? ProcessorEnum.CTeEvent :
					tag.Equals("eventoMDFe") ? ProcessorEnum.MDFeEvent : ProcessorEnum.NFeEvent;
					if (txtengine.ListError.Count == 0)
					{
						xmlManipulation.ExecuteXMLReader(xmlResult, tag, tag, true);
						while (xmlManipulation.Read())
						{
							xmlData.Add(xmlManipulation.XMLResult);
						}
					}
				}
				else if (this.DocumentPath.Contains("-list.txt"))
				{
					// List, download (-down), distribution (-dfe) and print requests each add the
					// whole transformed XML as a single entry, without a ListError check.
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLLIST).ToString());
					xmlData.Add(xmlResult);
				}
				else if (this.DocumentPath.Contains("-down.txt"))
				{
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLDOWN).ToString());
					xmlData.Add(xmlResult);
				}
				else if (this.DocumentPath.Contains("-dfe.txt"))
				{
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLDFE).ToString());
					xmlData.Add(xmlResult);
				}
				else if (this.DocumentPath.Contains("-cons.txt"))
				{
					// Adicionado para propriedades tpAmb e versao no envio do XML para a CONSULTAR
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCONS).ToString());
					// tpAmb and versao are read from the transformed XML, because the builder
					// overloads below take these values instead of an output connection.
					string tpConsultar = xmlManipulation.TagSeek(xmlResult, "tpConsulta");
					string tpAmb = xmlManipulation.TagSeek(xmlResult, "tpAmb");
					string versao = xmlManipulation.TagSeek(xmlResult, "versao");

					// The engine class decides the family: an NFe 4.00 engine gives an NFe
					// consultation, and any other engine a CTe one.
					if (txtengine is TransformToXmlEngineNFe400)
					{
						ProcessorType = ProcessorEnum.NFeConsult;
						xmlManipulation.ExecuteXMLReader(xmlResult, "consulta", "nfe");
						while (xmlManipulation.Read())
						{
							string xmlStr = HelperXml.CreateXmlConsult(xmlManipulation.XMLResult, tpConsultar, tpAmb, versao);

							xmlData.Add(xmlStr);
						}
					}
					else
					{
						ProcessorType = ProcessorEnum.CTeConsult;
						xmlManipulation.ExecuteXMLReader(xmlResult, "consulta", "cte");
						while (xmlManipulation.Read())
						{
							string xmlStr = HelperXml.CreateXmlConsultCTe(xmlManipulation.XMLResult, tpConsultar, tpAmb, versao);

							xmlData.Add(xmlStr);
						}
					}
				}
				else if (this.DocumentPath.Contains("-print.txt"))
				{
					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLPRINT).ToString());
					xmlData.Add(xmlResult);
				}
			}
			else if (TorrelioJob is TorrelioMDFeJobVO)
			{
				// In the MDFe event branch, validation also honours ValidateSendDocuments, unlike
				// the NFe event branch.
				if (this.DocumentPath.Contains("-ped-evt.txt")) //XML-EVENTO-MDFE
				{
					ProcessorType = ProcessorEnum.MDFeEvent;

					if (TorrelioJob is TorrelioMDFeJobVO && (((TorrelioMDFeJobVO)TorrelioJob).ValidateDocumentsBeforeSend || this.ValidateSendDocuments))
						txtengine.VerifyText(TransformEngineEnum.XMLEVENT);

					if (txtengine.ListError.Count == 0)
					{
						string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLEVENT).ToString());
						if (txtengine.ListError.Count == 0)
						{
							// Each "eventoMDFe" element becomes its own entry.
							xmlManipulation.ExecuteXMLReader(xmlResult, "eventoMDFe", "eventoMDFe", true);
							while (xmlManipulation.Read())
							{
								xmlData.Add(xmlManipulation.XMLResult);
							}
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-cons.txt") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((MdfeConnectionVO)((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabConsultation;
					}

					ProcessorType = ProcessorEnum.MDFeConsult;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCONS).ToString());

					string tpConsulta = xmlManipulation.TagSeek(xmlResult, "tpConsulta");

					xmlManipulation.ExecuteXMLReader(xmlResult, "consulta", "mdfe");
					while (xmlManipulation.Read())
					{
						string xmlStr = HelperXml.CreateXmlConsultMDFe((MdfeConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection, xmlManipulation.XMLResult, tpConsulta);

						xmlData.Add(xmlStr);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-abort.txt") > 0)
				{
					ProcessorType = ProcessorEnum.MDFeAbort;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLABT).ToString());

					if (txtengine.ListError.Count == 0)
					{
						xmlManipulation.ExecuteXMLReader(xmlResult, "abort", "chave");
						while (xmlManipulation.Read())
						{
							xmlData.Add(@"<abort><chave>" + xmlManipulation.XMLResult + "</chave></abort>");
						}
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-consnaoenc") > 0)
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((MdfeConnectionVO)((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabConsultNotClosed;
					}
					// The suffix tested for this branch has no ".txt", so any path containing
					// "-ped-consnaoenc" after position 0 matches.
					ProcessorType = ProcessorEnum.MDFeConsultDocNotClosed;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLCONSNAOENC).ToString());
					// When the transform writes the service name unaccented, this swaps in the
					// accented form "CONSULTAR NÃO ENCERRADOS" before the result is stored.
					if (xmlResult.Contains("<xServ>CONSULTAR NAO ENCERRADOS</xServ>")) xmlResult = xmlResult.Replace("<xServ>CONSULTAR NAO ENCERRADOS</xServ>", "<xServ>CONSULTAR NÃO ENCERRADOS</xServ>");
					if (txtengine.ListError.Count == 0)
					{
						xmlData.Add(xmlResult);
					}
				}
				else if (this.DocumentPath.IndexOf("-ped-ajuste.txt") > 0)
				{
					// Adjust requests are built as in the NFe branch: one <ajustar> string per
					// non-blank key, with the shared status when present.
					ProcessorType = ProcessorEnum.MDFeAdjust;

					string xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XMLADJ).ToString());
					if (txtengine.ListError.Count == 0)
					{
						XDocument xDoc = XDocument.Parse(xmlResult);

						var statusFinal = xDoc.FindElement("integrarStatusFinal").ValueOrDefault();

						foreach (var element in xDoc.FindElements("chave").Where(x => !string.IsNullOrWhiteSpace(x.ValueOrDefault())))
						{
							StringBuilder sb = new StringBuilder();
							sb.AppendFormat(@"<ajustar><chave>{0}</chave>", element.ValueOrDefault());

							if (!string.IsNullOrEmpty(statusFinal))
							{
								sb.AppendFormat(@"<integrarStatusFinal>{0}</integrarStatusFinal>", statusFinal);
							}

							sb.Append("</ajustar>");
							xmlData.Add(sb.ToString());
						}
					}
				}
				else
				{
					if (txtengine.Parans.InsertAutomaticFields)
					{
						if (((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent != null && ((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection != null)
							txtengine.Parans.AutomaticVersion = ((MdfeConnectionVO)((TorrelioMDFeJobVO)TorrelioJob).TORRELIOLinkComponent.OutputConnection).CabSynchronous;
					}
					ProcessorType = ProcessorEnum.MDFeSend;

					if (TorrelioJob is TorrelioMDFeJobVO && (((TorrelioMDFeJobVO)TorrelioJob).ValidateDocumentsBeforeSend || this.ValidateSendDocuments))
						txtengine.VerifyText(TransformEngineEnum.XML);

					string xmlResult = string.Empty;
					if (txtengine.ListError.Count == 0)
					{
						xmlResult = HelperXml.ReplaceCharactersInXML(txtengine.TransformTextToXml(TransformEngineEnum.XML).ToString());

						if (txtengine.ListError.Count > 0)
						{
							// On transform errors, every "<enviMDF" is removed; inside "<enviMDFe"
							// that leaves only the trailing "e".
							xmlResult = xmlResult.Replace("<enviMDF", "");
							if (TorrelioJob is TorrelioMDFeJobVO && !((TorrelioMDFeJobVO)TorrelioJob).ValidateDocumentsBeforeSend && ((TorrelioMDFeJobVO)TorrelioJob).GenerateErrorIntegration)
							{
								txtengine.RestartValues();
								txtengine.VerifyText(TransformEngineEnum.XML);
							}
						}
					}

					if (!string.IsNullOrEmpty(xmlResult))
					{
						// Each "MDFe" element inside "enviMDFe" becomes one entry.
						xmlManipulation.ExecuteXMLReader(xmlResult, "enviMDFe", "MDFe", true);
						while (xmlManipulation.Read())
						{
							string xml = xmlManipulation.XMLResult;

							xmlData.Add(xml);
						}
					}
				}
			}

			// ConversionErrors is assigned the engine's own ListError instance, which holds the
			// findings of every VerifyText and transform pass above. The null-engine case returns
			// earlier.
			this.ConversionErrors = txtengine.ListError;
		}

		/// <summary>
		/// Alterando os campos ReduceInfAdFiscoTag, filtrando pelo layout 7000
		/// </summary>
		/// <param name="engine">Engine de validação de campos do TXT</param>
		private void ReduceInfAdFiscoTagFromTXT(AbstractTransformToXmlEngine engine)
		{
			//Campos ReduceInfAdFiscoTag
			if (((TorrelioNfeJobVO)TorrelioJob).ReduceInfAdFiscoTag)
			{
				// first keeps a separator off the front, so lines are rejoined with
				// Environment.NewLine only between them.
				var first = true;
				var linhasNota = new StringBuilder();
				// ReadLine accepts \n, \r\n and \r endings, so the rebuilt text uses
				// Environment.NewLine throughout and drops any trailing line break.
				using (var sr = new StringReader(engine.Parans.StringTxt))
				{
					string linha = sr.ReadLine();
					while (linha != null)
					{
						// Only records starting with "7000;" are touched. Both the record test and
						// the split use a literal ';'.
						if (linha.StartsWith("7000;"))
						{
							var splitedText = linha.Split(';');
							// Field 1 longer than 2000 characters is cut to its first 2000 and
							// trimmed, and the fields are rejoined. A 2500-character field becomes
							// 2000 characters, or fewer if the cut ends in spaces, while the other
							// fields are unchanged.
							if (splitedText[1].Length > 2000)
							{
								splitedText[1] = splitedText[1].Substring(0, 2000).Trim();
								linha = string.Join(";", splitedText);
							}
						}

						if (first)
						{
							linhasNota.Append(linha);
							first = false;
						}
						else
							linhasNota.Append(Environment.NewLine)
										.Append(linha);

						linha = sr.ReadLine();
					}
				}

				// The text is written back only when the job flag is on; otherwise StringTxt keeps
				// the exact text given.
				engine.Parans.StringTxt = linhasNota.ToString();
			}
		}

		private AbstractTransformToXmlEngine CreateTransformEngine(string dataFile)
		{
			AbstractTransformToXmlEngine txtEngine = null;

			// Every CTe-family job starts from the CTe 3.00 engine and may be upgraded below.
			// Entry CTe-OS jobs keep it.
			if (TorrelioJob is TorrelioCteJobVO || TorrelioJob is TorrelioEntryCTeJobVO || TorrelioJob is TorrelioEntryCTeOSJobVO)
			{
				var isDfe = this.DocumentPath.Contains("-ped-dfe.txt");
				txtEngine = new TransformToXmlEngineCTe300();
				if (TorrelioJob is TorrelioCteJobVO)
				{
					// This cast and the one below need the job to have a link component with a CTe
					// output connection.
					var isConnectionCte400 = ((CteConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection).ConnectionCte400;
					// The else pairs with the inner Contains test. A 4.00 connection gives the
					// simplified 4.00 engine when the text contains "ENVIOSIMP", and the full 4.00
					// engine otherwise. A connection that is not 4.00 keeps 3.00.
					if (isConnectionCte400)
						if (dataFile.Contains("ENVIOSIMP"))
						{
							txtEngine = new TransformToXmlEngineCTeSimp400();
						}
						else
						{
							txtEngine = new TransformToXmlEngineCTe400();
						}
					txtEngine.Parans.UseOnlyDefaultNamespace = ((CteConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection).UseOnlyDefaultNamespace;
				}
				else if (TorrelioJob is TorrelioEntryCTeJobVO)
				{
					// Distribution requests take their engine version from the separate
					// distribution connection. If that connection is null or not 4.00, the 3.00
					// engine stays.
					if (isDfe)//para DISTRIBUIÇÃO, utilizar a conexão CTE-DFE
					{
						var connectionVO = ((TorrelioEntryCTeJobVO)TorrelioJob).CTeDfeConnection;
						if (connectionVO is object)
						{
							var isConnectionCte400 = Convert.ToBoolean(connectionVO.ConnectionCte400);
							if (isConnectionCte400)
								txtEngine = new TransformToXmlEngineCTe400();
						}
					}
					else
					{
						// Other entry CTe requests read the version from the text's "0000" record.
						// Exactly "4.00" selects the 4.00 engine; anything else selects 3.00.
						var version = getVersion(dataFile);
						if (version == "4.00")
							txtEngine = new TransformToXmlEngineCTe400();
						else
							txtEngine = new TransformToXmlEngineCTe300();
					}
				}

				// verProc is the product name plus the configured third-level version, trimmed.
				// Central environments replace it with just "CTe". Model 57 is set for every CTe
				// engine.
				txtEngine.Parans.AutomaticVerProc = ("JalvaTec CTe " + RegConfig.Instance.VersionThirdLevel).Trim();
				if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) txtEngine.Parans.AutomaticVerProc = "CTe".Trim();
				txtEngine.Parans.AutomaticMod = "57";
			}
			else if (TorrelioJob is TorrelioMDFeJobVO || TorrelioJob is TorrelioEntryMDFeJobVO)
			{
				// Both MDFe job kinds use the 3.00 MDFe engine with model 59 and the same verProc
				// rule.
				txtEngine = new TransformToXmlEngineMDFe300();
				txtEngine.Parans.AutomaticMod = "59";
				txtEngine.Parans.AutomaticVerProc = ("JalvaTec MDFe " + RegConfig.Instance.VersionThirdLevel).Trim();
				if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) txtEngine.Parans.AutomaticVerProc = "MDFe".Trim();
			}
			else
			{
				// Every other job gets the NFe 4.00 engine with a fixed batch number, model 55,
				// emission type 1 and process 0. version stays empty unless it is set from the NFe
				// connection or from the filter text.
				txtEngine = new TransformToXmlEngineNFe400();
				string version = string.Empty;

				if (TorrelioJob is TorrelioNfeJobVO)
				{
					version = ((NfeConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabReceipt;
				}

				txtEngine.Parans.AutomaticLote = "000000000000001";

				txtEngine.Parans.AutomaticMod = "55";

				txtEngine.Parans.AutomaticTpEmis = "1";

				if (TorrelioJob is TorrelioNfeJobVO)
				{
					txtEngine.Parans.UseOnlyDefaultNamespace = ((NfeConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection).UseOnlyDefaultNamespace;
				}
				else if (TorrelioJob is TorrelioFilterJobVO)
				{
					if (!dataFile.StartsWith("0000" + AbstractTransformToXml.Separator))
					{
						txtEngine = null;
						return null;
					}

					string[] linhas = dataFile.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

					if (linhas.Count() < 2)
						return null;

					// The version is field 1 of the first "0000" line, split on the configured
					// separator. For example, "0000;4.00;..." gives "4.00".
					version = linhas.FirstOrDefault(x => x.StartsWith("0000" + AbstractTransformToXml.Separator)).Split(AbstractTransformToXml.Separator)[1];
				}

				// The ambient type is set only when the job has a link component with an output
				// connection, even for filter jobs whose value comes from the text.
				if (TorrelioJob.TORRELIOLinkComponent != null && TorrelioJob.TORRELIOLinkComponent.OutputConnection != null)
				{
					if (TorrelioJob is TorrelioFilterJobVO)
					{
						// Filter text containing "CANCELAMENTO" anywhere leaves AutomaticTpAmb
						// unset. Other filter text takes it from the first "2100" record through
						// getAmbientType.
						if (!dataFile.Contains("CANCELAMENTO"))
							txtEngine.Parans.AutomaticTpAmb = getAmbientType(dataFile);
					}
					else
					{
						txtEngine.Parans.AutomaticTpAmb = Convert.ToString(((NfeConnectionVO)TorrelioJob.TORRELIOLinkComponent.OutputConnection).ambientType);
					}
				}

				txtEngine.Parans.AutomaticProcEmi = "0";

				txtEngine.Parans.AutomaticVerProc = ("JalvaTec NFe " + RegConfig.Instance.VersionThirdLevel).Trim();

				// AutomaticVersion here is the receipt version or the filter's "0000" value.
				// Parser may replace it per operation when automatic fields are on.
				txtEngine.Parans.AutomaticVersion = version;
			}

			// These settings are applied to whichever engine was chosen above. The
			// InsertAutomaticFields value set here is what Parser tests before overriding
			// AutomaticVersion.
			txtEngine.IsConnectorSrv = true;
			txtEngine.Parans.RemoveSpacesEmpty = GeneralSettings.Instance.ConversionParametersConfig.RemoveEmptySpacesEnabled;
			txtEngine.Parans.CalcDigitVerifier = GeneralSettings.Instance.ConversionParametersConfig.DigitVerifierEnabled;
			txtEngine.Parans.InsertAutomaticFields = GeneralSettings.Instance.ConversionParametersConfig.InsertAutomaticFields;
			txtEngine.Parans.SplitterCharacter = GeneralSettings.Instance.ConversionParametersConfig.Separator;
			// Special and accented characters are removed if either the job or the global settings
			// ask for it.
			txtEngine.Parans.RemoveSpecialCharEnabled = TorrelioJob.RemoveSpecialAndAccentedCharacters || GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialCharEnabled;

			// The raw text is stored as given; Parser may rewrite it later through
			// ReduceInfAdFiscoTagFromTXT.
			txtEngine.Parans.StringTxt = dataFile;
			txtEngine.Parans.Signature = SignatureState.InsertAssign;

			return txtEngine;
		}

		private string getVersion(string texto)
		{
			// This finds the first "0000" plus separator anywhere in the text. The +5 skips those
			// five characters, which relies on the separator being one character.
			int posIni = texto.IndexOf("0000" + AbstractTransformToXml.Separator + "");

			posIni = posIni + 5;

			// The field ends at the next separator, searched from one past its start. For
			// "0000;4.00;x", posIni becomes 5, posFim becomes 9, and Substring(5, 4) returns
			// "4.00".
			int posFim = texto.IndexOf(AbstractTransformToXml.Separator, posIni + 1);

			string versao = texto.Substring(posIni, posFim - posIni);

			return versao;
		}

		private string getAmbientType(string texto)
		{
			// The text is cut from the first "2100" record onward.
			int posIni = texto.IndexOf("2100" + AbstractTransformToXml.Separator + "");
			texto = texto.Substring(posIni, texto.Length - posIni);

			// The split yields at most 20 pieces, the last holding the rest of the text. Index 14
			// is the fourteenth field after the "2100" code, so "2100;f1;…;f14;…" returns f14,
			// provided that record has at least 15 fields before its line ends.
			var linhas = texto.Split(new char[] { AbstractTransformToXml.Separator }, 20);

			return linhas[14].ToString();

		}
	}
}
