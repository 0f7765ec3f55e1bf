/*
 * Converts an input document into a list of fiscal-document XML strings, then rewrites that list
 * in place. ConvertData picks a parser, checks the configured final tag, runs the parser and
 * validates the result. It also turns NFe cancellations into cancellation events. The other
 * methods take the same list, clear it and refill it with rewritten strings that carry B2B e-mail
 * entries, a merged dadosAdic block or autXML entries. These methods share state through the
 * partial class: _filterProcessor (its DadosAdicionais list and AddDataXml text), the error fields
 * _checkFileContentError and _errorIntegrationProcessType, and _log. AddAdditionlDataB2BDest can
 * append B2B entries to DadosAdicionais, and AddAdditionalData writes those entries into documents
 * that have no dadosAdic element when it runs later.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Parser;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Parser.SPL;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Oblato.Parser;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
	public partial class ConnectorFilterProcessor : FilterProcessor
	{
		/// <summary>
		/// Does nothing unless the job is a TorrelioNfeJobVO with UseEmailDestForSendB2B set. Each
		/// input string is parsed again, so malformed XML raises XmlException here.
		/// </summary>
		private void AddAdditionlDataB2BDest(TorrelioJobVO torrelioJobVO, List<string> eXmlList, IParser parser)
		{
			if (torrelioJobVO is TorrelioNfeJobVO && (torrelioJobVO as TorrelioNfeJobVO).UseEmailDestForSendB2B)
			{
				var xmlListTemp = new List<string>();
				XDocument eXml = null;
				foreach (var eXmlString in eXmlList)
				{
					var listaDestinatariosCarta = string.Empty;
					var listaDestinatario = new List<string>();

					eXml = XDocument.Parse(eXmlString);

					if (parser.ProcessorType.IsEqualsAny(ProcessorEnum.BoletoNFe))
					{
						//OBTEM CHAVES DA NFE
						var chaves = eXml.FindElements("chave").Select(y => y.ValueOrDefault()).Where(x => !string.IsNullOrWhiteSpace(x.ToString())).ToList();
						foreach (var chave in chaves)
						{
							// Only the length is checked. Any key that is not exactly 44
							// characters is logged at debug level and skipped.
							if(chave.Length != 44)
							{
								_log.DebugFormat("A chave {0} está inválida, seu tamanho deve possuir 44 dígitos numéricos",chave);
								continue;
							}
							// Looks up the stored NFeSend process for the key. A null result means
							// there is no such process, and the key adds no e-mail.
							var outputProcess = _filterProcessor.ProcessService.GetProcess(chave, ProcessorEnum.NFeSend);

							if (outputProcess == null)
								continue;

							// Overwrites eXml with the found process's document, so the dest/email
							// read below comes from that NFe, not from the input string.
							eXml = XDocument.Parse(outputProcess.Document);

							// The first non-empty e-mail starts the list and later ones are joined
							// with commas. For example, "a@x" then "b@y" gives "a@x,b@y". If the
							// first lookup yields nothing, the next key fills the first slot.
							if (string.IsNullOrWhiteSpace(listaDestinatariosCarta))
							{
								listaDestinatariosCarta = eXml.FindElement("dest").FindChild("email").ValueOrDefault();
							}
							else
							{
								var emailDestinatario = eXml.FindElement("dest").FindChild("email").ValueOrDefault();
								if (!string.IsNullOrWhiteSpace(emailDestinatario))
									listaDestinatariosCarta = listaDestinatariosCarta + "," + emailDestinatario;
							}
						}

						// Distinct drops repeats, so "a@x,b@y,a@x" becomes [a@x, b@y].
						if (!string.IsNullOrWhiteSpace(listaDestinatariosCarta))
							listaDestinatario = listaDestinatariosCarta.Split(',').Distinct().ToList();

						// In the BoletoNFe branch the input string is kept unchanged.
						xmlListTemp.Add(eXmlString);
					}
					else
					{
						// The null-conditional chain yields null when dest or email is absent, and
						// the recipient list then stays empty.
						listaDestinatariosCarta = eXml.FindElement("dest")?.FindChild("email")?.ValueOrDefault();
						if (!string.IsNullOrWhiteSpace(listaDestinatariosCarta))
							listaDestinatario = listaDestinatariosCarta.Split(',').Distinct().ToList();

						//Volta o xml para ser processado a lista de item
						var xmlUpdated = eXmlString;

						eXml = XDocument.Parse(eXmlString);

						//OBTEM A lista de email
						if (!parser.ProcessorType.IsEqualsAny(ProcessorEnum.BoletoNFe))
						{
							listaDestinatariosCarta = eXml.FindElement("dest").FindChild("email").ValueOrDefault();
							listaDestinatario = listaDestinatariosCarta.Split(',').Distinct().ToList();
						}

						// Null when the document has no dadosAdic element. This decides below
						// whether an e-mail goes into the XML or into the shared list.
						var dadosAdicionais = eXml.FindElement("dadosAdic");

						foreach (var item in listaDestinatario)
						{
							// dad is an existing <B2B> child with the same text. ad is an existing
							// B2B entry in the shared DadosAdicionais list. Either one blocks a
							// duplicate insert.
							var dad = dadosAdicionais?.FindChildren("B2B").ToList().Find(x => x.Value == item);
							var ad = _filterProcessor.DadosAdicionais?.Find(x => x.Value == item && x.Name == "B2B");

							//SE NÃO EXISTIR COLOCA NO XML E NA LISTA DOS DADOS ADICIONAIS
							if (!string.IsNullOrWhiteSpace(item) && dadosAdicionais == null && dad == null && ad == null)
							{
								// Without a dadosAdic element, the e-mail is queued in the shared
								// list instead, so AddAdditionalData can create the element later.
								_filterProcessor.DadosAdicionais.Add(new DadosAdicionaisVO()
								{
									Name = "B2B",
									Value = item
								});
							}
							else if (!string.IsNullOrWhiteSpace(item) && dadosAdicionais != null && dad == null && ad == null)
							{
								// Text splice before every "</dadosAdic>" in the string. For
								// example, item "a@x" yields "...<B2B>a@x</B2B></dadosAdic>".
								// Earlier splices for other items accumulate in xmlUpdated.
								xmlUpdated = xmlUpdated.Replace("</dadosAdic>", $"{"<B2B>"}{item}{ "</B2B>"}{"</dadosAdic>"}");
							}
						}
						xmlListTemp.Add(xmlUpdated);
					}
				}

				// Clearing and refilling keeps the same list object, so a caller holding it sees
				// the rewritten strings.
				eXmlList.Clear();

				eXmlList.AddRange(xmlListTemp);
			}
		}

		/// <summary>
		/// Runs only when DadosAdicionais has entries and the processor type is one of the eight
		/// listed send, cancel or event kinds. Otherwise the list is untouched.
		/// </summary>
		private void AddAdditionalData(TorrelioJobVO torrelioJobVO, List<string> eXmlList, IParser parser)
		{
			if (_filterProcessor.DadosAdicionais != null && _filterProcessor.DadosAdicionais.Any() && parser.ProcessorType.IsEqualsAny(ProcessorEnum.CTeSend, ProcessorEnum.NFeSend, ProcessorEnum.CTeCancel, ProcessorEnum.NFeCancel, ProcessorEnum.CTeEvent, ProcessorEnum.NFeEvent, ProcessorEnum.CTeCancelOrInut, ProcessorEnum.NFeCancelOrInut))
			{
				var xmlListTemp = new List<string>();

				foreach (var eXmlString in eXmlList)
				{
					//adiciona os dados adicionais no xml

					var eXml = XDocument.Parse(uUtil.RemoveNamespaceFromXml(eXmlString));
					// Looked up in a namespace-stripped copy, so a namespaced dadosAdic is still
					// found.
					var dadosAdic = eXml.FindElement("dadosAdic");

					var dadosAdicNoXML = false;
					string newXmlTag = string.Empty;

					foreach (var dadoAdic in _filterProcessor.DadosAdicionais)
					{
						//obtém o xml da tag atual
						if (!dadosAdicNoXML)
						{
							// On the first entry the block is opened and the existing dadosAdic
							// children are copied in, so the rebuilt element keeps what the
							// document already had.
							newXmlTag = "<dadosAdic>";
							newXmlTag += dadosAdic.GetInnerXml();
							dadosAdicNoXML = true;
						}

						//Adiciona itens de acordo com a lista de campos permitidos
						if (dadosAdic != null)
						{
							var dadosAdicionaisCampos = new List<KeyValuePair<string, string>>();
							// Collects every descendant of the existing dadosAdic as a name/value
							// pair for the duplicate test below.
							foreach (var dado in dadosAdic.Descendants())
							{
								dadosAdicionaisCampos.Add(new KeyValuePair<string, string>(dado.Name.LocalName, dado.ValueOrDefault()));
							}

							//NÃO ADICIONA QUANDO JÁ EXISTI O CAMPO
							if (dadosAdicionaisCampos.Any(x => x.Key == dadoAdic.Name && x.Value.IndexOf(dadoAdic.Value, StringComparison.InvariantCultureIgnoreCase) > -1))
							{
								continue;
							}
						}

						//Add directory information to B2BPDF when does not have in file
						if ((dadoAdic.Name.IndexOf("B2BDirectory", StringComparison.InvariantCultureIgnoreCase) > -1 || dadoAdic.Name.IndexOf("B2BPDFDirectory", StringComparison.InvariantCultureIgnoreCase) > -1) && ValidAddicionalData(parser.ProcessorType, dadoAdic))
						{
							// Directory entries are appended only when the document's element of
							// that name differs from the configured value. An equal value is not
							// written twice.
							var dirXml = eXml.FindElement(dadoAdic.Name).ValueOrDefault();
							if (dirXml != dadoAdic.Value)
								newXmlTag += string.Format("<{0}>{1}</{0}>", dadoAdic.Name, dadoAdic.Value);
						}
						else if (ValidAddicionalData(parser.ProcessorType, dadoAdic))
						{
							// Every other entry is appended as <Name>Value</Name>, with the name
							// and value inserted as raw text.
							newXmlTag += string.Format("<{0}>{1}</{0}>", dadoAdic.Name, dadoAdic.Value);
						}
					}

					var xmlString = string.Empty;

					// AddDataXml is a preset dadosAdic fragment. When it is non-empty, the new
					// children are merged into it below.
					string addData = _filterProcessor.AddDataXml;

					var newXmlTagAux = newXmlTag;

					if (newXmlTag.Length > 0)
					{
						//verifica se já existe dados do ADDATA dentro da ARVORE dos dadosAdic
						if (addData.Length > 0)
						{
							// Example: newXmlTag "<dadosAdic><B2B>a</B2B>" and addData
							// "<dadosAdic><x>1</x></dadosAdic>" give
							// "<dadosAdic><B2B>a</B2B><x>1</x></dadosAdic>". The merge is skipped
							// when addData already holds that text.
							newXmlTagAux = newXmlTagAux.Replace("<dadosAdic>", "");
							if (!addData.Contains(newXmlTagAux))
								addData = addData.Replace("<dadosAdic>", "<dadosAdic>" + newXmlTagAux);
							newXmlTag = addData;
						}
						else
						{
							// Without AddDataXml, the block opened on the first entry is closed
							// here.
							newXmlTag += "</dadosAdic>";
						}

						//verifica se já existe o <dadosAdic>
						if (eXmlString.Contains("<dadosAdic>"))
						{
							// The old element is swapped for the new one in the parsed copy. The
							// root then gets the NFe namespace as default, whatever the processor
							// type, and the document is re-serialized rather than spliced as text.
							var nfeNameSpace = "http://www.portalfiscal.inf.br/nfe";
							//elimina o que já existe que é antigo E REPLACE COM O NOVO
							eXml.FindElement("dadosAdic").ReplaceWith(System.Xml.Linq.XElement.Parse(uUtil.RemoveNamespaceFromXml(newXmlTag)));
							eXml.Root.SetDefaultXmlNamespace(nfeNameSpace);
							xmlString = eXml.ToString();
						}
						else
						{
							// With no dadosAdic, the block is inserted as text just before the
							// closing tag of the type's main element. If that tag is not in the
							// string, Replace changes nothing. CTeEvent has no case here and
							// reaches default unchanged.
							switch (parser.ProcessorType)
							{
								case ProcessorEnum.CTeSend:
									xmlString = eXmlString.Replace("</infCte>", newXmlTag + "</infCte>");
									break;
								case ProcessorEnum.NFeSend:
									xmlString = eXmlString.Replace("</infNFe>", newXmlTag + "</infNFe>");
									break;
								case ProcessorEnum.CTeCancel:
									xmlString = eXmlString.Replace("</cancCTe>", newXmlTag + "</cancCTe>");
									break;
								case ProcessorEnum.NFeCancel:
									xmlString = eXmlString.Replace("</cancNFe>", newXmlTag + "</cancNFe>");
									break;
								case ProcessorEnum.NFeEvent:
									xmlString = eXmlString.Replace("</evento>", newXmlTag + "</evento>");
									break;
								case ProcessorEnum.CTeCancelOrInut:
									xmlString = eXmlString.Replace("</cteCancInut>", newXmlTag + "</cteCancInut>");
									break;
								case ProcessorEnum.NFeCancelOrInut:
									xmlString = eXmlString.Replace("</nfeCancInut>", newXmlTag + "</nfeCancInut>");
									break;
								default:
									xmlString = eXmlString;
									break;
							}
						}
					}
					else
					{
						xmlString = eXmlString;
					}

					xmlListTemp.Add(xmlString);
				}

				eXmlList.Clear();
				eXmlList.AddRange(xmlListTemp);
			}
		}

		/// <summary>
		/// Only NFeSend and MDFeSend are handled. The job is cast directly, so a job of another
		/// type throws InvalidCastException. CNPJs come before CPFs, which decides which ones fit
		/// under the limit of 10.
		/// </summary>
		private void AddAutXml(TorrelioJobVO torrelioJobVO, List<string> eXmlList, IParser parser)
		{
			if (parser.ProcessorType.Equals(ProcessorEnum.NFeSend))
			{
				TorrelioNfeJobVO job = (TorrelioNfeJobVO)torrelioJobVO;

				List<string> lstCnpjsCpfs = new List<string>();
				lstCnpjsCpfs.AddRange(job.CNPJs);
				lstCnpjsCpfs.AddRange(job.CPFs);

				if (lstCnpjsCpfs.Count == 0) return;

				List<string> lstNFe = new List<string>();

				// The exact text of the first item tag, including its quotes, must be in the
				// string. Otherwise nothing is inserted.
				string tagForReplace = "<det nItem=\"1\">";

				foreach (string xml in eXmlList)
				{
					lstNFe.Add(CreateNewEXml(xml, lstCnpjsCpfs, tagForReplace));
				}

				eXmlList.Clear();
				eXmlList.AddRange(lstNFe);
			}
			else if (parser.ProcessorType.Equals(ProcessorEnum.MDFeSend))
			{
				TorrelioMDFeJobVO job = (TorrelioMDFeJobVO)torrelioJobVO;

				List<string> lstCnpjsCpfs = new List<string>();
				lstCnpjsCpfs.AddRange(job.CNPJs);
				lstCnpjsCpfs.AddRange(job.CPFs);

				if (lstCnpjsCpfs.Count == 0) return;

				List<string> lstMDFe = new List<string>();

				foreach (string xml in eXmlList)
				{
					// MDFe entries go before <infAdic> when present, otherwise just before the
					// closing </infMDFe>.
					var tagForReplace = xml.Contains("<infAdic>") ? "<infAdic>" : "</infMDFe>";
					lstMDFe.Add(CreateNewEXml(xml, lstCnpjsCpfs, tagForReplace));
				}

				eXmlList.Clear();
				eXmlList.AddRange(lstMDFe);
			}
		}

		private string CreateNewEXml(string eXml, List<string> lstCnpjsCpfs, string tagForReplace)
		{
			string xmlCnpjsCpfs = ValidateInsertItemFromAutXml(eXml, lstCnpjsCpfs);

			string newXml = string.Empty;

			// Inserts before every occurrence of the tag. When no new entries result, the string
			// is returned unchanged.
			newXml = eXml.Replace(tagForReplace, xmlCnpjsCpfs + tagForReplace);

			return newXml;
		}

		//FUNÇÃO QUE RETORNA OS ITENS A SEREM INSERIDOS NO AUTXML DO XML - MÁXIMO DE 10
		private string ValidateInsertItemFromAutXml(string eXml, List<string> lstCnpjsCpfs)
		{
			// Seeded with the autXML values already in the document, so they count toward the cap
			// and are never added twice.
			List<string> lstCnpjsCpfsToAUXML = new List<string>();
			if (eXml.Contains("<autXML>"))
			{
				XDocument documto = XDocument.Parse(uUtil.RemoveNamespaceFromXml(eXml));
				List<XElement> autXml = documto.FindElements("autXML").ToList();
				foreach (XElement CNPJCPF in autXml)
				{
					// An autXML element's Value is the concatenated text of its child CNPJ or CPF.
					lstCnpjsCpfsToAUXML.Add(CNPJCPF.Value.RemoveDocumentKeyPrefix());
				}
			}

			string newAutXml = string.Empty;

			foreach (string lstCpfCnpj in lstCnpjsCpfs)
			{
				// The cap counts existing plus new entries. For example, 8 existing entries and 5
				// new candidates add only 2.
				if (lstCnpjsCpfsToAUXML.Count >= 10)
				{
					break;
				}

				// Adding each new value to the same list also skips repeats inside the input list.
				if (lstCnpjsCpfsToAUXML.Contains(lstCpfCnpj))
				{
					continue;
				}

				// A 14-character value is written as CNPJ, and any other length as CPF.
				string tipoCpfCnpj = lstCpfCnpj.Length == 14 ? "CNPJ" : "CPF";
				newAutXml += String.Format("<autXML><{0}>{1}</{0}></autXML>", tipoCpfCnpj, lstCpfCnpj);
				lstCnpjsCpfsToAUXML.Add(lstCpfCnpj);
			}

			return newAutXml;
		}



		private bool ValidAddicionalData(ProcessorEnum processorEnum, DadosAdicionaisVO dadoAdic)
		{
			// Accepts every name except B2BPDFDirectory, which is accepted only for CTeSend and
			// NFeSend.
			return dadoAdic.Name != "B2BPDFDirectory" || processorEnum.IsEqualsAny(ProcessorEnum.CTeSend, ProcessorEnum.NFeSend);
		}

		#region ConvertData
		/// <summary>
		/// Returns true after a normal conversion. Returns false when NFe cancellations were turned
		/// into events. Every failure is raised as FilterException.
		/// </summary>
		private bool ConvertData(FilterProcessorVO filterProcessor, out List<string> eXmlList, out IParser parserOut)
		{
			var parser = GetParser(Path.GetExtension(filterProcessor.InputFileName), filterProcessor.TorrelioJob);
			eXmlList = null;

			// This throw is outside the try, so neither catch below sets integration error codes
			// for a missing parser.
			if (parser == null)
			{
				InsertLog(filterProcessor, MessageFactory.Geral.GetMessage((int)eFormsMessages.Messages.CouldntGetParser));
                string message = $"Erro obtendo parser para o documento: {filterProcessor.InputFileName} - Job: {filterProcessor.TorrelioJob.jobName}";
                _log.Error(message);
                throw new FilterException(message);
			}

			try
			{
				//INSERE O **PED-STATUS na string do documento:
				if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !filterProcessor.InputFileName.EndsWith("-ped-status.xml") && filterProcessor.OriginalDocument.Contains("<consStatServ"))
				{
					// In a central environment, a status-service request gets a generated
					// "-ped-status.xml" name built from the process id and the current ticks.
					// Later name checks in this method see the new name.
					filterProcessor.InputFileName = string.Format("{0}_{1}-ped-status.xml", filterProcessor.ProcessID, DateTime.Now.Ticks);
				}

				parser.TorrelioJob = filterProcessor.TorrelioJob;
				parser.Document = filterProcessor.OriginalDocument;
				parser.DocumentPath = filterProcessor.InputFileName.ToLower();

				if (!string.IsNullOrEmpty(filterProcessor.TorrelioJob.FileFinalTag))
				{
					var document = filterProcessor.OriginalDocument;
					// The final tag must end the document once trailing whitespace is trimmed. The
					// FilterException raised here is handled by the general catch, which keeps
					// these codes.
					if (!document.TrimEnd().EndsWith(filterProcessor.TorrelioJob.FileFinalTag))
					{
						var warn = $"A tag de finalização \"{filterProcessor.TorrelioJob.FileFinalTag}\" configurada no job não está presente no documento {filterProcessor.InputFileName}, ";
						_log.Error(warn);
						_checkFileContentError = eFormsMessages.Messages.TAGFinalizacaoNaoEncontrada;
						_errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorFinalTag;
						throw new FilterException(warn);
					}

					// Cuts from the last occurrence of the tag to the end. For example,
					// "data\nFIM\n" with tag "FIM" becomes "data\n".
					parser.Document = document.Remove(document.LastIndexOf(filterProcessor.TorrelioJob.FileFinalTag));
				}

				parser.Parser();

                eXmlList = parser.xmlData;
                var isTxtParserWithError = false;
                if (parser is TXTParser)
                {
                    // A TXT parser that reports conversion errors fails the document even if it
                    // produced XML.
                    isTxtParserWithError = ((TXTParser)parser).ConversionErrors?.Count > 0;
                }

                if (eXmlList.Any() && !isTxtParserWithError)
				{
					// When enabled for .xml inputs, the digit verifier is recalculated for each
					// XML that does not contain "inutNFe".
					if (GeneralSettings.Instance.ConversionParametersConfig.DigitVerifierXMLEnabled && _filterProcessor.InputFileName.ToLower().EndsWith(".xml"))
					{
						for (var i=0; i< eXmlList.Count; i++)
						{
							var nfeInfCadMsgNode = "inutNFe";
							if (!eXmlList[i].Contains(nfeInfCadMsgNode) )
								eXmlList[i] = HelperXml.CalculateDigitVerifier(eXmlList[i]);
						}
					}
				}
				else
				{
					var errorMessage = new StringBuilder($"Erro na conversão do documento: {filterProcessor.InputFileName}");

					if (parser is TXTParser)
					{
						foreach (TransformError error in ((TXTParser)parser).ConversionErrors)
							errorMessage.AppendLine($"Detalhes: {error.Description} Tag {error.Tag} Linha {error.IdGroup}");
					}

					// Event requests, recognised by "ped-evt" in the name, are reported under the
					// event integration type.
					if (filterProcessor.InputFileName.ToLower().Contains("ped-evt"))
						_errorIntegrationProcessType = ProcessorEnum.IntegrationEventRule35;

					throw new FilterException(errorMessage.ToString());
				}

				if (parser is SPLParser)
				{
					var splParser = (SPLParser)parser;
					// SPL conversions log one entry per tag that had no form, without failing the
					// conversion.
					splParser.TagsWithoutForm.ForEach(tag => InsertLog(filterProcessor, MessageFactory.ConvertDataMdfe.TagDoFormularioNaoEncontrada(tag)));
				}

				// NFe cancellations only take this path when the output connection is an
				// NfeConnectionVO. Otherwise the method goes on to return true.
				if (eXmlList.Count > 0 && parser.ProcessorType == ProcessorEnum.NFeCancel)
				{
					var outConn = filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection as JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO;
					if (outConn != null)
					{
						var inputConnectionService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);

						foreach (var eXml in eXmlList)
						{
							//Se for cancelamento, gera um evento 110111
							var manipulacaoXML = new XmlManipulation(eXml);
							var chAcesso = manipulacaoXML.TagSeek("chNFe");
							// dadosAdic and tempoLimite are passed on only when
							// HelperXml.TagIsValid finds them. Otherwise null is passed.
							var dadosAdic = HelperXml.TagIsValid(eXml, "dadosAdic")
								? manipulacaoXML.TagSeekWithTagName("dadosAdic")
								: null;

							var tempoEspera = HelperXml.TagIsValid(eXml, "tempoLimite")
								? manipulacaoXML.TagSeekWithTagName("tempoLimite")
								: null;

							var eXmlEvent = EventsHelper.ConvertCancToEvt(chAcesso, manipulacaoXML.TagSeek("nProt"), manipulacaoXML.TagSeek("xJust"), dadosAdic, tempoEspera, filterProcessor.TorrelioJob);

							ProcessorEnum processorType;
							var newProc = CreateSpecificProcess(eXml, out processorType, parser, _filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection);
							// The process row is stored as already processed, and the event is
							// then created on the input connection under the code named in the
							// comment above.
							newProc.Status = NewProcessStatus.Processed;
							var procID = _filterProcessor.ProcessService.AddProcess(newProc);

							inputConnectionService.CreateEventOnInputConnection((TorrelioNfeJobVO)filterProcessor.TorrelioJob, eXmlEvent, chAcesso, 110111);

							_log.DebugFormat("Gerado evento de cancelamento para processamento do documento {0} - Job: {1} ", filterProcessor.InputFileName, filterProcessor.TorrelioJob.jobName);
						}

						// Database inputs have their registry row marked processed. File inputs
						// have the file at _inputFileName deleted if it exists.
						if (filterProcessor.FromDBInput)
						{
							filterProcessor.ProcessService.SetProcessStatus(filterProcessor.RegistryProcessID, NewProcessStatus.Processed);
						}
						else
						{
							if (File.Exists(_inputFileName))
								File.Delete(_inputFileName);
						}
						// Returning false ends the method after every XML of the list has its
						// process row and event, and the input cleanup is done. The
						// caller gets false instead of true.
						return false;
					}
				}
			}
			catch (XmlException ex)
			{
				// Reached for malformed XML raised by the code in the try. It reports the bad-form
				// integration type, or the event type for "ped-evt" names.
				InsertLog(filterProcessor, MessageFactory.Geral.GetMessage((int)eFormsMessages.Messages.ProcessFailed));
				var msgError = string.Format("Erro conversão do documento: {0}", filterProcessor.InputFileName);

				//INTEGRAÇÃO DE VALIDAÇÃO:
				_checkFileContentError = eFormsMessages.Messages.ProcessFailed;
				_errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML;

				if (filterProcessor.InputFileName.ToLower().Contains("ped-evt"))
					_errorIntegrationProcessType = ProcessorEnum.IntegrationEventRule35;

				_log.Error(msgError, ex);
				throw new FilterException(msgError, ex);
			}
			catch (Exception ex)
			{
				// A missing final tag keeps the code set above; every other failure that reaches
				// this catch is reported as a failed process.
				var finalTagMissing = _checkFileContentError == eFormsMessages.Messages.TAGFinalizacaoNaoEncontrada;

				// ConnectorException failures are not logged again here. Everything else logs
				// either the final-tag message or the generic failure message.
				if (!(ex is ConnectorException))
					InsertLog(filterProcessor, MessageFactory.Geral.GetMessage((int)(finalTagMissing ? eFormsMessages.Messages.TAGFinalizacaoNaoEncontrada : eFormsMessages.Messages.ProcessFailed)));

				var msgError = string.Format("Erro conversão do documento: {0}", filterProcessor.InputFileName);

				//INTEGRAÇÃO DE VALIDAÇÃO:
				if (!finalTagMissing)
					_checkFileContentError = eFormsMessages.Messages.ProcessFailed;

				// Order matters: ".xml" sets Rule10 first, and a "ped-evt" name then overrides it.
				// A missing final tag in an ".xml" file takes Rule10 too: the ERP branch for ".xml"
				// files queues its Rule10 integration only for the kinds it lists.
				if (filterProcessor.InputFileName.ToLower().Contains(".xml"))
					_errorIntegrationProcessType = ProcessorEnum.IntegrationSendRule10;

				if (filterProcessor.InputFileName.ToLower().Contains("ped-evt"))
					_errorIntegrationProcessType = ProcessorEnum.IntegrationEventRule35;
				else if (filterProcessor.InputFileName.ToLower().Contains("ped-recopi")) {
					// RECOPI requests get an error integration built from the first converted XML.
					// If there is none, or building it fails, the error is only logged.
					try
					{
						var xmlRecopi = InsertErrorToRecopiRequest(parser.xmlData[0], RecopiErrorEnum.ConversionError.GetHashCode().ToString(), uUtil.GetEnumDescription(RecopiErrorEnum.ConversionError));
						CreateDirectPedRecopiIntegration(xmlRecopi);
					} catch (Exception Excp) {
						_log.Error("Erro gerando integração para falha de conversão de documentos RECOPI. A integração não pôde ser gerada. Mensagem: " + Excp.ToString());
					}
				
					// Clearing xmlData leaves no converted XML on the parser returned through
					// parserOut.
					parser.xmlData.Clear();
				}

				_log.Error(msgError, ex);
				// FilterExceptions are rethrown as they are, keeping their message. Any other
				// exception is wrapped.
				if (ex is FilterException)
					throw;
				throw new FilterException(msgError, ex);
			}
			finally
			{
				// Assigned in finally, so the early return false path also sets parserOut.
				parserOut = parser;
			}

			return true;
		}

		/// <summary>
		/// Always throws after writing the log entry. Its first parameter shadows the field of the
		/// same name.
		/// </summary>
		private void ReturnFilterError(eFormsMessages.Messages _checkFileContentError, FilterProcessorVO filterProcessor)
		{
			var logMessage = MessageFactory.Geral.GetMessage((int)_checkFileContentError);
			InsertLog(filterProcessor, logMessage);

			throw new FilterException(logMessage);
		}

		/// <summary>
		/// Verifica se a CTe utilizada para cabecalho é de determinada chave de 44 pois no layout de 103 é 19
		/// </summary>
		/// <param name="parser"> Parser do TORRELIOEletronicJob do filtro </param>
		/// <param name="eXml"> Xml a ser processado </param> 
		/// <returns></returns>
		private bool CTeFileContent(IParser parser, string eXml)
		{
            // Casts the output connection to CteConnectionVO. The value "1.03" selects the 1.03
            // key check, and any other value selects the standard one.
            var version = ((JalvaTec.Services.Business.OutputConnection.CteConnectionVO)(_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection)).CabSynchronous;
            if (version == "1.03")
                return HelperXml.isValidCTeKey103(eXml);

            return HelperXml.isValidCTeKey(eXml);
        }

		/// <summary>
		/// Obtém o modelo do documento para ser validado com o tpEmis do XML
		/// </summary>
		/// <param name="parser"></param>
		/// <param name="eXml"></param>
		/// <param name="tpEmis"></param>
		/// <returns></returns>
		private bool ValidateEmissionType(IParser parser, string eXml, out string tpEmis)
		{
			// tpEmis stays empty unless a 44-character key is read.
			tpEmis = string.Empty;

			if (parser.TorrelioJob is TORRELIOEletronicJobVO)
			{
				var registry = HelperXml.GetIdentifyRegister(eXml);

				// The key comes from the document's identifying register with its prefix removed.
				var model = registry.Value.RemoveDocumentKeyPrefix();

				if (model.Length == 44)
				{
					// The character at index 34 is taken as tpEmis and checked against a
					// per-job-type set. For example, "3" passes for MDFe and fails for NFe.
					tpEmis = model.Substring(34, 1);
					if (parser.TorrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioMDFeJobVO)
						return tpEmis.IsEqualsAny("1", "2", "3");
					else if (parser.TorrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)
						return tpEmis.IsEqualsAny("1", "2", "4", "5", "6", "7");
					else if (parser.TorrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
						return tpEmis.IsEqualsAny("1", "2", "4", "5", "7", "8");
				}
			}


			// Non-electronic jobs, keys of other lengths and other job types all give false.
			return false;
		}

		#endregion

		protected override NewProcessStatus GetNewProcessStatus(NewProcessVO process, OutputConnectionVO outConn)
		{
			// Send-type processes wait for forms integration only when the job is set to
			// forms-only output. Everything else is marked processed.
			return _filterProcessor.TorrelioJob.UseOnlyFormsOutput && process.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.CTeSend, ProcessorEnum.MDFeSend)
				? NewProcessStatus.WaitFormsIntegration : NewProcessStatus.Processed;
		}
	}
}
