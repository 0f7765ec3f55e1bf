/*
 * Turns a version 2.00 NF-e document and its side inputs into a single XML data string. The string
 * describes every page to print: the paginated main forms, boleto installments and other attached
 * documents. Execute runs a fixed sequence. It first parses the additional-data XML and the global
 * settings. Next the global and item managers fill in data from the NF-e, and the automatic-field,
 * boleto and extra-document inputs are read. Finally MountXmlDataGroupAndFormulary assembles the
 * output. The pieces talk only through instance fields: prebuilt register fragments, print-count
 * overrides, the contingency flag and the page counter. Execute resets most of these fields at the
 * start of each call, and _baseForm is cleared at the end.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using JalvaTec.eForms.DataServices.XmlData.Managers.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.BarCodes;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.NFe
{
    /// <summary>
    /// Keeps per-run state in fields that Execute resets, so one instance can convert documents one
    /// after another but cannot run two conversions at the same time.
    /// </summary>
    public class ConversionEngineNFe200 : AbstractConvertXmlToXmlDataEngine
    {
        #region Membros

        /// <summary>
        /// Field formatting rules copied from the parameters in each Execute; null until the first
        /// run.
        /// </summary>
        private IDictionary<String, FormatField> _formatFields;
		private NFeXmlDataParameters _convert;
		/// <summary>
		/// Shared mask table from NFe200Mapper, exposed through MaskedFields.
		/// </summary>
		private IDictionary<String, MaskTypeEnum> _maskedFields = NFe200Mapper.MaskedFields;
		/// <summary>
		/// Additional fields parsed from AddDataXml, keyed by "normal" or by a five-digit suffix
		/// such as "00002" taken from a name like "DADOSADIC_obs.2".
		/// </summary>
		private IDictionary<String, List<AdditionalField>> _additionals;
		private static String NormalAdditional = "normal";
		private static String NormalBoleto = "normalboleto";
		/// <summary>
		/// Boleto extra fields keyed by "normalboleto" for all installments or by a zero-padded
		/// installment index such as "00000" for the first installment.
		/// </summary>
		private IDictionary<String, List<AdditionalField>> _boletos;
		/// <summary>
		/// Register fragment built from the "normal" additional group and appended to the body of
		/// every page, boleto and extra document.
		/// </summary>
		private String _xmlDataAdditional;
		/// <summary>
		/// Register fragment built from the parameters' automatic fields and appended after the
		/// body content of every page.
		/// </summary>
		private String _xmlDataAutomaticFields;

		private NFeItemManager200 _itemManager;

        // Objetos na NFe
        private NFeGlobalManager200 _globalManager;
		private NFeBoleto200VO _boleto;
		/// <summary>
		/// Extra documents read from DocumentsXml, each printed as its own form after the main
		/// pages and the boletos.
		/// </summary>
		private List<NFeDocument> _otherDocuments;

        // Utilitários
        private int _currentPage;
		/// <summary>
		/// True when the NF-e emission type marks a contingency issue; it selects contingency
		/// printers, paths, item counts and copy counts.
		/// </summary>
		private bool _contingency;

        // Propriedades adicionais
        private int _totalAddPrint = -1;
		/// <summary>
		/// Copy count from a PrintNumber element in AddDataXml; when set it takes priority over
		/// every other copy count.
		/// </summary>
		private int _printNumberFromDadosAdic = -1;
		/// <summary>
		/// Replacement text for a bracketed part of form names; null or empty means names are used
		/// unchanged.
		/// </summary>
		private String _baseForm = String.Empty;
		#endregion

		#region Construtores
        /// <summary>
        /// Both managers get this engine and are kept for the engine's lifetime, so they are reused
        /// across Execute calls.
        /// </summary>
        public ConversionEngineNFe200(ILog log)
		{
			this.Log = log;
			_itemManager = new NFeItemManager200(this);
			_globalManager = new NFeGlobalManager200(this);
		}
		#endregion

		#region Sobrescritos

		/// <summary>
		/// Order matters. The additional data must be parsed before generateAdditionals and before
		/// the item manager receives it. The global manager must run before LoadBoletos, which
		/// reads its NfeData and HasBoleto. Both fragments must exist before any page is mounted.
		/// The result is written to the parameters' XmlData.
		/// </summary>
		public override void Execute(AbstractXmlDataParameters convert)
		{
			StringBuilder sb = new StringBuilder();

			// The cast throws InvalidCastException when the parameters are not NFe data
			// parameters.
			_convert = (NFeXmlDataParameters)convert;
			_formatFields = _convert.FormatFields.FormatFieldsCollection;
			_currentPage = 0;

            //Propriedades adicionais
            _totalAddPrint = -1;
			_printNumberFromDadosAdic = -1;

            // Limpando objetos adicionais da NFe
            _boleto = null;

            //Carregando informações do xml
            this.LoadAdditionals();
			// Sets _contingency, _printNumberFromDadosAdic and _baseForm, which are all read later
			// while pages are mounted.
			this.LoadGlodalDefinitions();

			//Preenchendo dados
			_globalManager.Execute(convert.XmlDocument, _convert.IsFilterJob);
			// Only the "normal" group is rendered here; the numbered groups go to the item manager
			// in the next call.
			this.generateAdditionals();

			_itemManager.Execute(convert.XmlDocument, _additionals, _convert);

			// Built before mounting because every page, boleto and extra-document body appends
			// this fragment.
			this.IntegrateAutomaticFields();
			this.LoadBoletos();
			this.LoadDocuments();

			//Gerando o XML
            this.MountXmlDataGroupAndFormulary(sb, _convert.Formulary);
			_convert.XmlData = sb.ToString();
            // Cleared so a later run whose AddDataXml has no BaseForm tag does not inherit this
            // run's value.
            _baseForm = null;
			sb = null;
		}

		#endregion

		#region Métodos Privados

		/// <summary>
		/// Builds _boleto with one installment per duplicata that also has a barcode. Any failure
		/// to read the boleto XML leaves _boleto null, so no boleto pages are printed.
		/// </summary>
		private void LoadBoletos()
		{
			// When the NF-e has no boleto, _boleto keeps the null set by Execute and _boletos
			// keeps the previous run's content, which nothing reads in that case.
			if (!_globalManager.HasBoleto()) return;

			if (_boletos != null)
				_boletos.Clear();
			else
				_boletos = new Dictionary<String, List<AdditionalField>>();

			// An empty BoletoXml also leaves _boleto null even when the NF-e has a boleto.
			if (!String.IsNullOrEmpty(_convert.BoletoXml))
			{
				_boleto = new NFeBoleto200VO();
				List<CodeBar> codigoBarras = new List<CodeBar>();
				List<CodeBarCustom> boletoCustom = new List<CodeBarCustom>();
				List<AdditionalField> lstFieldPrimeiraVia = new List<AdditionalField>();
				bool isPrimeiraVia = false;

				StringReader sr = new StringReader(_convert.BoletoXml);
				AdditionalField addField = null;

				try
				{
					using (XmlReader reader = XmlReader.Create(sr))
					{
						while (reader.Read())
						{
							// Skips the root element, so only its descendants are read.
							if (reader.Depth == 0) continue;

							switch (reader.NodeType)
							{
								case XmlNodeType.Element:
									// The child elements are read directly and the reader is left
									// on this element's end tag. The continue skips the switch,
									// and the next Read moves past that end tag, so the EndElement
									// branch never sees barcode wrappers.
									if (reader.LocalName.Equals("codigobarra"))
									{
										CodeBar cb = new CodeBar();
										reader.ReadStartElement();
										cb.Code = reader.ReadElementString("codigo");
										cb.Formatted = reader.ReadElementString("formatado");
										reader.MoveToContent();
										codigoBarras.Add(cb);
										continue;
									}
									else if (reader.LocalName.Equals("codigobarra2"))
									{
										CodeBarCustom cbc = new CodeBarCustom();
										reader.ReadStartElement();
										cbc.Name = reader.ReadElementString("campo").ToUpper();
										cbc.Code = reader.ReadElementString("codigo");
										cbc.Type = reader.ReadElementString("tipo");
										reader.MoveToContent();
										boletoCustom.Add(cbc);
										continue;
									}
									else if (reader.LocalName.Equals("camposPrimeiraVia"))
									{
										// Every field inside this element goes only to the first
										// installment; its end tag clears the flag.
										isPrimeiraVia = true;
										continue;
									}

									// Any other element becomes a field. Its value is set by the
									// following text node and it is stored when its end tag is
									// reached.
									addField = new AdditionalField();
									addField.Name = reader.LocalName;
									break;
								case XmlNodeType.Text:
									addField.Value = reader.Value.ReplaceCharactersInXML();
									break;
								case XmlNodeType.EndElement:
									// A name with a dot suffix is routed to one installment. For
									// "agencia.1", index is 7, the group becomes "00001" (the
									// second duplicata), and the name is cut back to "agencia".
									// Names without a dot go to the group shared by all
									// installments.
									String groupBoleto = NormalBoleto;
									int index = addField.Name.IndexOf(".");
									if (index != -1)
									{
										groupBoleto = addField.Name.Substring(++index);
										groupBoleto = groupBoleto.PadLeft(5, '0');
										addField.Name = addField.Name.Substring(0, --index);
									}

									// The formulario field names the form used for boleto pages;
									// it is matched later against a runtime-chosen form's
									// InitialTag.
									if (addField.Name.Equals("formulario"))
									{
										_boleto.Formulario = addField.Value;
									}
									else if (reader.LocalName != "camposPrimeiraVia")
									{
										// Fields inside camposPrimeiraVia are kept apart and added
										// only to installment 0.
										if (isPrimeiraVia) lstFieldPrimeiraVia.Add(addField);
										else
										{
											List<AdditionalField> lstFields;
											if (!_boletos.TryGetValue(groupBoleto, out lstFields))
											{
												lstFields = new List<AdditionalField>();
												_boletos[groupBoleto] = lstFields;
											}
											lstFields.Add(addField);
										}
									}
									else isPrimeiraVia = false;

									break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					// On a read error no boletos are printed; the error is logged with the NF-e Id
					// and the raw boleto XML.
					_boleto = null;
					XElement infNFe = _convert.XmlDocument.FindElement("infNFe", true);
					String infNFeId = infNFe != null ? infNFe.FindAttribute("Id").ValueOrDefault() : String.Empty;
					String msgErro = "Problema ao ler as informações do boleto na Nota Fiscal: {0}.\nDados do boleto:\n{1}\nDetalhes do problema:\n{2}";
					this.Log.ErrorFormat(msgErro, infNFeId, _convert.BoletoXml, ex.Message);
					return;
				}

				List<AdditionalField> normalLst;
				// Fields without a dot suffix are shared by every installment.
				if (!_boletos.TryGetValue(NormalBoleto, out normalLst))
					normalLst = new List<AdditionalField>();

				// A count mismatch is only logged and processing continues. The loop below then
				// stops at the shorter of the two lists.
				if (codigoBarras.Count != _globalManager.NfeData.cobr.dup.Count)
				{
					XElement infNFe = _convert.XmlDocument.FindElement("infNFe", true);
					String infNFeId = infNFe != null ? infNFe.FindAttribute("Id").ValueOrDefault() : String.Empty;
					String msgErro = "A quantidade de duplicatas da nota: {0} difere da quantidade de codigo de barras enviados no documento original nos registros 2150 do arquivo texto ou da tag <codigobarra> do arquivo xml.";
					this.Log.ErrorFormat(msgErro, infNFeId);
				}

				// The zero-padded key matches the keys built from dot suffixes, so i=2 looks up
				// "00002".
				Int32 i = 0;
				foreach (NFeDuplicata200VO item in _globalManager.NfeData.cobr.dup)
				{
					String indexBoleto = i.ToString().PadLeft(5, '0');

					List<AdditionalField> boletoLst;
					if (!_boletos.TryGetValue(indexBoleto, out boletoLst))
						boletoLst = new List<AdditionalField>();

                	NFeBoletoParcela200VO parcela = new NFeBoletoParcela200VO();

		            // With 3 duplicatas but 2 barcodes, this break leaves 2 installments and the
		            // third duplicata unprinted.
		            if (codigoBarras.Count <= i) break;

			        parcela.CodigoBarra = codigoBarras[i].Code;
                	parcela.CodigoBarraFormatado = codigoBarras[i].Formatted;

					// The custom barcode is optional and paired with a duplicata by position, like
					// the standard barcode.
					if (boletoCustom.Count > i)
					{
						parcela.CodigoBarraCustom = new NFeBoletoCodigoBarra200VO();
						parcela.CodigoBarraCustom.Campo = boletoCustom[i].Name;
						parcela.CodigoBarraCustom.Codigo = boletoCustom[i].Code;
						parcela.CodigoBarraCustom.Tipo = boletoCustom[i].Type;
					}

                    //Preenchendo dados estáticos
                    parcela.Endereco = _globalManager.NfeData.dest.enderDest;
					parcela.DataEmissao = _globalManager.NfeData.ide.dEmi;
					parcela.DataProcessamento = _globalManager.NfeData.ide.dEmi;
					parcela.DataVencimento = item.dVenc;
					parcela.NumeroDuplicata = item.nDup;
					parcela.ValorDuplicata = item.vDup;
					FillRazaoSocial(parcela);

                    // Campos adicionais
                    parcela.CamposAdicionais.AddRange(normalLst);
					parcela.CamposAdicionais.AddRange(boletoLst);
					if (i == 0 && lstFieldPrimeiraVia.Count > 0)
						parcela.CamposAdicionais.AddRange(lstFieldPrimeiraVia);

					_boleto.Parcelas.Add(parcela);
					i++;
				}
			}
		}

		/// <summary>
		/// Joins the recipient name with its tax ids, for example "ACME LTDA CNPJ: 123"; when both
		/// CNPJ and CPF are set, both are appended.
		/// </summary>
		private void FillRazaoSocial(NFeBoletoParcela200VO nbpvo)
		{
			nbpvo.RazaoSocial = _globalManager.NfeData.dest.xNome;
			if (!String.IsNullOrEmpty(_globalManager.NfeData.dest.CNPJ))
				nbpvo.RazaoSocial += " CNPJ: " + _globalManager.NfeData.dest.CNPJ;
			if (!String.IsNullOrEmpty(_globalManager.NfeData.dest.CPF))
				nbpvo.RazaoSocial += " CPF: " + _globalManager.NfeData.dest.CPF;
		}

		/// <summary>
		/// Reads DocumentsXml, which has a root, one element per document at depth 1, and field
		/// elements below it. Each document's fields become DOCUMENTO_ registers in
		/// MountOtherDocuments.
		/// </summary>
		private void LoadDocuments()
		{
			// Reuses the list from earlier runs; it is cleared again at the end of
			// MountXmlDataGroupAndFormulary.
			if (_otherDocuments != null)
				_otherDocuments.Clear();
			else
				_otherDocuments = new List<NFeDocument>();

			if (!String.IsNullOrEmpty(_convert.DocumentsXml))
			{
				StringReader sr = new StringReader(_convert.DocumentsXml);
				AdditionalField addField = null;
				NFeDocument nfdoc = null;

				try
				{
					using (XmlReader reader = XmlReader.Create(sr))
					{
						while (reader.Read())
						{
							if (reader.Depth == 0) continue;

							switch (reader.NodeType)
							{
								case XmlNodeType.Element:
									// A depth-1 element starts a new document; its end tag at the
									// same depth adds that document to the list.
									if (reader.Depth == 1)
									{
										nfdoc = new NFeDocument();
										continue;
									}
									else if (reader.LocalName.Equals("codigobarra"))
									{
										NFeDocumentoBarCode cb = new NFeDocumentoBarCode();
										reader.ReadStartElement();
										cb.Field = reader.ReadElementString("campo");
										cb.BarCode = reader.ReadElementString("codigo");
										cb.Kind = reader.ReadElementString("tipo");
										reader.MoveToContent();
										nfdoc.BarCodes.Add(cb);
										continue;
									}

									addField = new AdditionalField();
									addField.Name = reader.LocalName;
									break;
								case XmlNodeType.Text:
									addField.Value = reader.Value.ReplaceCharactersInXML();
									break;
								case XmlNodeType.EndElement:
									if (reader.Depth == 1)
									{
										_otherDocuments.Add(nfdoc);
									}
									else if (addField.Name.Equals("formulario"))
										nfdoc.Formulary = addField.Value;
									else
									{
										nfdoc.Additionals.Add(addField);
									}

									break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					// On a read error all documents are dropped, including those already complete,
					// and the error is logged.
					_otherDocuments.Clear();
					XElement infNFe = _convert.XmlDocument.FindElement("infNFe", true);
					String infNFeId = infNFe != null ? infNFe.FindAttribute("Id").ValueOrDefault() : String.Empty;
					String msgErro = "Problema ao ler as informações dos demais formulários na Nota Fiscal: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
					this.Log.ErrorFormat(msgErro, infNFeId, _convert.DocumentsXml, ex.Message);
				}
			}
		}

		/// <summary>
		/// Assembles the final output. It mounts each top-level formulary with its own page count,
		/// adds copies in sequential mode, appends boleto and extra-document forms, and optionally
		/// sorts them. Each form is then wrapped in Groups elements.
		/// </summary>
		private void MountXmlDataGroupAndFormulary(StringBuilder sb, List<FormularyDefault> formularies)
		{
			// Changes the culture of the calling thread to pt-BR, and the change stays in effect
			// after this method returns.
			Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

			List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();

			// Each top-level formulary is mounted alone with the page counter and item index
			// starting from 0, so each has its own numbering.
			foreach (FormularyDefault formulary in formularies)
			{
				List<FormularyDefault> singleFormularyList = new List<FormularyDefault>();
				singleFormularyList.Add(formulary);

				Int32 index = 0;
				_currentPage = 0;
				this.MountFormulariesXmlData(singleFormularyList, allFormularies, index);

				//Numero total de paginas
				foreach (FormularyXmlDataCache cache in allFormularies)
				{
					// StringBuilder.Replace works in place. Caches from earlier formularies no
					// longer hold the placeholder, so only this formulary's pages get its count:
					// if A has 3 pages and B has 2, A's pages show 3 and B's show 2.
					cache.XmlData.Replace("{IDE_TOTALPAGES}", _currentPage.ToString());
				}
			}

			// In sequential mode each page head holds one entry, so the copies are added here as
			// whole repeated forms instead.
			if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
			{
				Int32 range = 0;

				if (_printNumberFromDadosAdic == -1)
				{
					// Priority: PrintNumber, then totalImpressoes, then the first cached form's
					// TotalPrint. In contingency with neither override, the contingency copy count
					// replaces the first form's TotalPrint.
					range = _totalAddPrint == -1 ? allFormularies[0].Formulary.TotalPrint : _totalAddPrint;
				}
				else
				{
					range = _printNumberFromDadosAdic;
				}

				if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
				{						
					range = _convert.ContingencyFSDATotalPrint;
				}

				if (range > 1)
				{
					List<FormularyXmlDataCache> allFormulariesBase = new List<FormularyXmlDataCache>();
					var i = 0;

					foreach (FormularyXmlDataCache xmlCache in allFormularies)
					{
						// Copies have their InsertInCold flag set to 0 in both the XML and the
						// formulary object.
						allFormulariesBase.Add((FormularyXmlDataCache)xmlCache.Clone());
						allFormulariesBase[i].XmlData = allFormulariesBase[i].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
						allFormulariesBase[i].Formulary.InsertInCold = false;
						i++;
					}

					// The same clone objects are added range - 1 times. With 2 forms and range 3,
					// the list holds 2 originals followed by the 2 clones twice, 6 entries in all.
					for (Int32 i2 = 1; i2 < range; i2++)
						allFormularies.AddRange(allFormulariesBase);
				}
			}

			// Boleto and extra-document forms come after the main pages and are never repeated by
			// the sequential copy step.
			if (_boleto != null)
				this.MountBoletoFormularies(formularies, allFormularies);

			foreach (NFeDocument document in _otherDocuments)
				this.MountOtherDocuments(document, formularies, allFormularies);

			// Order records the insertion position so SortFormularies can break ties with it and
			// keep equal forms in their original order.
			for (Int32 index = 0; index < allFormularies.Count; index++)
				allFormularies[index].Order = index;

			if (!_convert.SequentialPrint)
				allFormularies.Sort(this.SortFormularies);

			sb.Append(XMLBegin);
			sb.Append(XMLDataFileBegin);

			// The job-level PJL header and footer are converted with the job printer's driver
			// commands, when that printer has any.
			var pjlHeaderData = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
			var pjlFooterData = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);

			// Grouped output wraps all forms in one Groups element; otherwise each form gets its
			// own Groups element with the same PJL data.
			if (_convert.Grouped)
			{
				sb.Append($"<Groups pjlHeaderData='{pjlHeaderData}' pjlFooterData='{pjlFooterData}'>");
				foreach (FormularyXmlDataCache xmlCache in allFormularies)
					sb.Append(xmlCache.XmlData);
				sb.Append(XMLGroupsEnd);
			}
			else
			{
				foreach (FormularyXmlDataCache xmlCache in allFormularies)
				{
					sb.Append($"<Groups pjlHeaderData='{pjlHeaderData}' pjlFooterData='{pjlFooterData}'>");
					sb.Append(xmlCache.XmlData);
					sb.Append(XMLGroupsEnd);
				}
			}

			// Clears each cache's text after it has been copied into the output.
			foreach (FormularyXmlDataCache xmlCache in allFormularies)
				xmlCache.XmlData.Length = 0;

			sb.Append(XMLDataFileEnd);

			allFormularies.Clear();
			_otherDocuments.Clear();
		}

		/// <summary>
		/// Comparison for List.Sort. Forms with the same parent are ordered by Norder, then by
		/// insertion Order. A child sorts after its own parent. Any other pair is ordered by the
		/// Norder of their top-level ancestors.
		/// </summary>
		private Int32 SortFormularies(FormularyXmlDataCache source, FormularyXmlDataCache dest)
		{
			if (source.Formulary.ParentFormulary == dest.Formulary.ParentFormulary)
			{
				if (source.Formulary.Norder == dest.Formulary.Norder)
					return source.Order - dest.Order;

				return source.Formulary.Norder - dest.Formulary.Norder;
			}

			// The source is a direct child of dest, so it is placed after dest.
			if (source.Formulary.ParentFormulary == dest.Formulary)
				return 1;

			if (dest.Formulary.ParentFormulary == source.Formulary)
				return -1;

			//Como a primera é 00 e a segunda é 001, logo não seria possível comparar os formaluary paginas para pegar o Norder
			FormularyDefault sourceParent = source.Formulary;
			while (sourceParent.ParentFormulary != null)
				sourceParent = sourceParent.ParentFormulary;

			FormularyDefault destParent = dest.Formulary;
			while (destParent.ParentFormulary != null)
				destParent = destParent.ParentFormulary;

			return sourceParent.Norder - destParent.Norder;
		}

		/// <summary>
		/// Returns the first runtime-chosen formulary in the given top-level list whose InitialTag
		/// equals formKey, or null when there is none.
		/// </summary>
		private FormularyDefault FindFormulary(String formKey, List<FormularyDefault> formularies)
		{
			FormularyDefault formulary = null;

			foreach (FormularyDefault frm in formularies)
			{
				if (frm.RuntimeChoiced && frm.InitialTag.Equals(formKey))
				{
					formulary = frm;
					break;
				}
			}

			return formulary;
		}

		/// <summary>
		/// Adds one form for an extra document. It is skipped with a logged error when no
		/// runtime-chosen form matches, or when that form is flagged not to print and the job
		/// checks that flag.
		/// </summary>
		private void MountOtherDocuments(NFeDocument document, List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
		{
			FormularyDefault formulary = this.FindFormulary(document.Formulary, formularies);

			if (formulary == null)
			{
				String msgErro = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial  do formulário cadastrado no job não coincide com o valor '{1}' passado junto na nota fiscal eletrônica.";
				this.Log.ErrorFormat(msgErro, _convert.JobName, document.Formulary);
				return;
			}

			if (_convert.VerifyNotPrintFormulary && formulary.NotPrint)
			{
				Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formulary.Path);
				return;
			}

			FormularyXmlDataCache formularyCache = new FormularyXmlDataCache();
			formularyCache.Formulary = formulary;
			formularyCache.XmlData = new StringBuilder();
			allFormularies.Add(formularyCache);

			StringBuilder sb = formularyCache.XmlData;

			sb.Append("<Formulary>");
			sb.Append("<XMLHead>");
			{
				// The head holds one Form entry per copy, or a single entry for B2B.
				var range = _convert.IsB2B ? 1 : formulary.TotalPrint;
				for (var i = 1; i <= range; i++)
				{
					CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
				}
			}
			sb.Append("</XMLHead>");

			sb.Append(XMLBodyBegin);
			if (!String.IsNullOrWhiteSpace(_convert.LogoBase64Data))
				MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);

			// The barcode kind is written as the register's datatype.
			foreach (NFeDocumentoBarCode cb in document.BarCodes)
				MapFormsRegister("DOCUMENTO_" + cb.Field, cb.BarCode, cb.Kind, sb);

			foreach (AdditionalField field in document.Additionals)
				MapFormsRegister("DOCUMENTO_" + field.Name, field.Value, sb);

			// The global NF-e data and both prebuilt fragments are appended after the document's
			// own registers.
			sb.Append(_globalManager.XmlGlobalData);
			sb.Append(_xmlDataAdditional);
			sb.Append(_xmlDataAutomaticFields);
			sb.Append(XMLBodyEnd);
			sb.Append(XMLFormularyEnd);
		}

		/// <summary>
		/// Builds one form per boleto installment, all using the runtime-chosen form whose
		/// InitialTag matches _boleto.Formulario.
		/// </summary>
		private void MountBoletoFormularies(List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
		{
			FormularyDefault formulary = null;
			foreach (FormularyDefault frm in formularies)
			{
				if (frm.RuntimeChoiced && frm.InitialTag.Equals(_boleto.Formulario))
				{
					formulary = frm;
					break;
				}
			}

			if (formulary == null)
			{
				String msgErro = "Não foi possível imprimir os boletos para o job {0}, porque a tag inicial  do formulário cadastrado no job não coincide com o valor '{1}' passado junto na nota fiscal eletrônica.";
				this.Log.ErrorFormat(msgErro, _convert.JobName, _boleto.Formulario);
				return;
			}

			if (_convert.VerifyNotPrintFormulary && formulary.NotPrint)
			{
				Log.ErrorFormat("Não será gerado XMLDATA do boleto para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formulary.Path);
				return;
			}

			foreach (NFeBoletoParcela200VO parcela in _boleto.Parcelas)
			{
				FormularyXmlDataCache formularyCache = new FormularyXmlDataCache();
				formularyCache.Formulary = formulary;
				formularyCache.XmlData = new StringBuilder();
				allFormularies.Add(formularyCache);

				this.MountBoletoFormulary(formulary, formularyCache.XmlData, parcela);
			}
		}

		/// <summary>
		/// Writes one installment's boleto form: the head with its copy entries, then registers for
		/// the barcodes, payer, dates, values, address, issuer and extra fields.
		/// </summary>
		private void MountBoletoFormulary(FormularyDefault formulary, StringBuilder sb, NFeBoletoParcela200VO parcela)
		{
			sb.Append("<Formulary>");
			sb.Append("<XMLHead>");
				var range = _convert.IsB2B ? 1 : formulary.TotalPrint;
				for (var i = 1; i <= range; i++)
				{
					CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
				}
			sb.Append("</XMLHead>");
            sb.Append(XMLBodyBegin);
			if (!String.IsNullOrWhiteSpace(_convert.LogoBase64Data))
				MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);
			// The main barcode always gets the datatype "CB_2-5".
			MapFormsRegister("BOLETO_CODIGO_BARRA", parcela.CodigoBarra, "CB_2-5", sb);
			MapFormsRegister("BOLETO_CODIGO_BARRA_FORMATADO", parcela.CodigoBarraFormatado, sb);
			// The custom barcode register name is BOLETO_ plus the uppercased campo value, for
			// example BOLETO_LINHA.
			if (parcela.CodigoBarraCustom != null)
				MapFormsRegister("BOLETO_" + parcela.CodigoBarraCustom.Campo, parcela.CodigoBarraCustom.Codigo, parcela.CodigoBarraCustom.Tipo, sb);
			MapFormsRegister("BOLETO_RAZAO_SOCIAL", parcela.RazaoSocial, sb);
			MapFormsRegister("BOLETO_DATA_EMISSAO", parcela.DataEmissao, sb);
			MapFormsRegister("BOLETO_DATA_PROCESSAMENTO", parcela.DataProcessamento, sb);
			MapFormsRegister("BOLETO_DATA_VENCIMENTO", parcela.DataVencimento, sb);
			MapFormsRegister("BOLETO_ENDERECO_FONE", parcela.Endereco.fone, sb);
			MapFormsRegister("BOLETO_ENDERECO_XPAIS", parcela.Endereco.xPais, sb);
			MapFormsRegister("BOLETO_ENDERECO_NRODUPLICATA", parcela.NumeroDuplicata, sb);
			MapFormsRegister("BOLETO_ENDERECO_VLRDUPLICATA", parcela.ValorDuplicata, sb);

			// The address parts are joined with single spaces, so an empty complement leaves two
			// spaces, as in "RUA A 10  CENTRO".
			StringBuilder sbEndereco = new StringBuilder(parcela.Endereco.xLgr);
			sbEndereco.Append(" ").Append(parcela.Endereco.nro);
			sbEndereco.Append(" ").Append(parcela.Endereco.xCpl);
			sbEndereco.Append(" ").Append(parcela.Endereco.xBairro);
			sbEndereco.Append(" ").Append(parcela.Endereco.xMun);
			sbEndereco.Append(" ").Append(parcela.Endereco.UF);
			sbEndereco.Append(" ").Append(parcela.Endereco.CEP);
			MapFormsRegister("BOLETO_ENDERECO_SACADO", sbEndereco.ToString(), sb);

			MapFormsRegister("BOLETO_EMITENTE", _globalManager.NfeData.emit.xNome, sb);

			//Dados adicionais para os formulários
			foreach (AdditionalField field in parcela.CamposAdicionais)
				MapFormsRegister("BOLETO_" + field.Name, field.Value, sb);

			sb.Append(_xmlDataAdditional);
			sb.Append(_xmlDataAutomaticFields);
			sb.Append(XMLBodyEnd);
			sb.Append(XMLFormularyEnd);
		}

		/// <summary>
		/// Mounts pages for non-runtime-chosen formularies. After each page, a true result from the
		/// item manager triggers another page: on the child formularies when there are any,
		/// otherwise on the same list again. index is passed by value into the recursion, so a
		/// deeper call continues from where the last page left it.
		/// </summary>
		private void MountFormulariesXmlData(List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies, Int32 index)
		{
			foreach (FormularyDefault formulary in formularies)
			{
				// Runtime-chosen forms are skipped here; they are used only for boletos and extra
				// documents.
				if (!formulary.RuntimeChoiced)
				{
					FormularyXmlDataCache formularyCache = new FormularyXmlDataCache();
					formularyCache.Formulary = formulary;
					formularyCache.XmlData = new StringBuilder();
					allFormularies.Add(formularyCache);

					Boolean endItems = this.MountNFeXmlDataFormulary(ref formularyCache.XmlData, formulary, ref index);
					if (endItems && formulary.Formularies.Count > 0)
						this.MountFormulariesXmlData(formulary.Formularies, allFormularies, index);
					else if (endItems)
						this.MountFormulariesXmlData(formularies, allFormularies, index);
				}
			}
		}

		/// <summary>
		/// Mounts one page and advances _currentPage. The result is the item manager's return
		/// value, which MountFormulariesXmlData uses to decide whether to mount another page.
		/// </summary>
		private Boolean MountNFeXmlDataFormulary(ref StringBuilder sb, FormularyDefault formulary, ref Int32 index)
		{
			this._currentPage++;

			sb.Append("<Formulary>");
			sb.Append("<XMLHead>");

			var range = 0;

			// The verso settings apply only to DANFE forms whose RawData has a duplex setting and
			// that define a verso path. Under them, even-numbered pages use the verso.
			var useNewDuplexConfig = formulary.RawData.Contains("duplex=") && !string.IsNullOrWhiteSpace(formulary.PathVerso) && formulary.IsDanfe;
			var isEvenPage = this._currentPage % 2 == 0;

			// Sequential and B2B pages get one head entry; in sequential mode the copies are added
			// later as whole repeated forms.
			if (_convert.SequentialPrint || _convert.IsB2B)
			{
				range = 1;
			}
			else
			{
				if (_printNumberFromDadosAdic == -1)
				{
					range = _totalAddPrint == -1 ? formulary.TotalPrint : _totalAddPrint;
				}
				else
				{
					range = _printNumberFromDadosAdic;
				}

				if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
				{						
					range = _convert.ContingencyFSDATotalPrint;
				}
			}
			for (var i = 1; i <= range; i++)
			{
				CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands, useNewDuplexConfig, isEvenPage);
			}

			sb.Append("</XMLHead>");

			StringBuilder sbFormContent = new StringBuilder();
			sbFormContent.Append(XMLBodyBegin);
			// A placeholder that MountXmlDataGroupAndFormulary replaces once the formulary's page
			// count is known.
			this.MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbFormContent);
			this.MapFormsRegister("IDE_CURRENTPAGE", this._currentPage.ToString(), sbFormContent);
			sbFormContent.Append(_globalManager.XmlGlobalData);
			sbFormContent.Append(_xmlDataAdditional);

			if (!String.IsNullOrWhiteSpace(_convert.LogoBase64Data))
				MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbFormContent);

			var qtdItens = 0;
			Int32 qtdItens2 = 0;

			// A verso page uses the verso item count, or the contingency verso count in
			// contingency when a contingency verso path exists.
			if (useNewDuplexConfig & isEvenPage)
			{
				qtdItens = _contingency && !string.IsNullOrEmpty(formulary.PathContingencyVerso) ?
						formulary.NumberItemsContingencyVerso : formulary.NumberItemsVerso;
			}
			else
			{
				qtdItens = _contingency && !string.IsNullOrEmpty(formulary.PathContingency) ?
						formulary.NumberItemsContingency : formulary.NumberItems;

				// The older duplex scheme also passes a separate first-page duplex item count.
				if (!useNewDuplexConfig)
				{
					qtdItens2 = _contingency && !string.IsNullOrEmpty(formulary.PathContingency) ?
						formulary.NumberItemsFirstPageDuplexContingency : formulary.NumberItemsFirstPageDuplex;
				}
			}

			// Writes this page's item registers and moves index past the items written.
			bool endItems = this._itemManager.GenerateXmlData(qtdItens, sbFormContent, qtdItens2, ref index, useNewDuplexConfig, isEvenPage);

			sbFormContent.Append(_xmlDataAutomaticFields);
			sbFormContent.Append(XMLBodyEnd);
			sb.Append(sbFormContent);
			sb.Append(XMLFormularyEnd);

			return endItems;
		}

		/// <summary>
		/// Formats the automatic fields as registers and passes the whole fragment through
		/// ReplaceCharactersInXML.
		/// </summary>
		private void IntegrateAutomaticFields()
		{
			var sb = new StringBuilder();

			foreach (AutomaticField af in _convert.AutomaticFields)
				MapFormsRegister(af.Name, af.Value, sb);

			_xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
		}

		/// <summary>
		/// Appends one Form entry for a page copy: the form name, printer name, raw data, flags,
		/// user, title, PJL data and the formulary's automatic fields.
		/// </summary>
		public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, String documentUser, String documentTitle, Boolean inContingency, String convertPrinterName, List<DriverCommand> commands, Boolean useNewDuplexConfig = false, Boolean versoPage = false)
		{
			String page = formulary.Path;
			String printerName = inContingency ? formulary.PrinterContingency?.Name : formulary.Printer?.Name;

			// An explicit job printer name wins and keeps the commands passed in. Otherwise the
			// contingency or regular printer of the formulary is used together with its own driver
			// commands.
			if (!String.IsNullOrWhiteSpace(convertPrinterName))
			{
				printerName = convertPrinterName;
			}
			else if (inContingency && formulary.PrinterContingency != null)
			{
				printerName = formulary.PrinterContingency.Name;
				commands = formulary.PrinterContingency.Driver?.Commands;
			}
			else
			{
				printerName = formulary.Printer?.Name;
				commands = formulary.Printer?.Driver?.Commands;
			}

			// Only DANFE forms switch paths. A verso page uses the verso path, or the contingency
			// verso path in contingency when the form is not runtime-chosen. Other pages use the
			// contingency path under the same conditions.
			if (formulary.IsDanfe)
				if (useNewDuplexConfig & versoPage)
				{
					if (inContingency && !formulary.RuntimeChoiced && !string.IsNullOrEmpty(formulary.PathContingencyVerso))
						page = formulary.PathContingencyVerso;
					else
						page = formulary.PathVerso;
				}
				else
				if (inContingency && formulary.IsDanfe && !formulary.RuntimeChoiced && !string.IsNullOrEmpty(formulary.PathContingency))
					page = formulary.PathContingency;

			// Raw data and PJL text are converted with the commands of the chosen printer.
			var rawData = GetPrinterCommand(inContingency ? formulary.RawDataContingency : formulary.RawData, commands);
			var pjlHeaderData = GetPrinterCommand(formulary.PjlHeaderData, commands);
			var pjlFooterData = GetPrinterCommand(formulary.PjlFooterData, commands);

			// The form is named after the page file without its extension, so "danfe.frm" gives
			// "danfe".
			String pageName = ValidateFormularyName(Path.GetFileNameWithoutExtension(page));

			sbXml.Append("<Form name=\"" + pageName + "\">");
			sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
			sbXml.Append("<RawData>" + rawData + "</RawData>");
			sbXml.Append("<InsertInCold>" + (formulary.InsertInCold ? 1 : 0) + "</InsertInCold>");
			sbXml.Append("<IsDanfe>" + (formulary.IsDanfe ? 1 : 0) + "</IsDanfe>");
			sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
			sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
			sbXml.Append("<pjlHeaderData>" + pjlHeaderData + "</pjlHeaderData>");
			sbXml.Append("<pjlFooterData>" + pjlFooterData + "</pjlFooterData>");
			sbXml.Append(this.FillAutomaticFields(formulary.AutomaticFields));
			sbXml.Append("</Form>");
		}

		/// <summary>
		/// Replaces the bracketed part of a form name with _baseForm. The pattern is greedy, so it
		/// covers the first "[" through the last "]": "DANFE_[A4]" with base form "LASER" becomes
		/// "DANFE_LASER".
		/// </summary>
		private String ValidateFormularyName(String formPath)
		{
			if (!formPath.Contains("[") || !formPath.Contains("]") || String.IsNullOrEmpty(_baseForm)) return formPath;

			return new Regex(@"(\[.*\])").Replace(formPath, _baseForm);
		}

		/// <summary>
		/// Renders only the "normal" group into _xmlDataAdditional, keeping each field's datatype;
		/// with no such group the fragment stays empty.
		/// </summary>
		private void generateAdditionals()
		{
			_xmlDataAdditional = String.Empty;

			if (_additionals == null) return;

			StringBuilder sb;
			List<AdditionalField> list;
			if (_additionals.TryGetValue(NormalAdditional, out list))
			{
				sb = new StringBuilder();
				foreach (AdditionalField field in list)
				{
					MapFormsRegister(field.Name, field.Value, field.DataType, sb);
				}
				_xmlDataAdditional = sb.ToString();
			}
		}
		/// <summary>
		/// Parses AddDataXml into _additionals. Plain elements become DADOSADIC_ fields. A
		/// dadosAdicCodigoBarra element instead becomes one field whose name comes from its campo
		/// text, its value from codigo and its datatype from tipo. Unlike the boleto and document
		/// readers, it does not catch errors, so malformed XML makes Execute throw.
		/// </summary>
		public void LoadAdditionals()
		{
			if (_additionals != null)
				_additionals.Clear();
			else
				_additionals = new Dictionary<String, List<AdditionalField>>();

			Boolean isCodigoBarra = false;
			Boolean isCampo = false;
			Boolean isCodigo = false;
			Boolean isTipoCodigo = false;

			if (!String.IsNullOrEmpty(_convert.AddDataXml))
			{
				StringReader sr = new StringReader(_convert.AddDataXml);
				using (XmlReader reader = XmlReader.Create(sr))
				{
					AdditionalField addField = null;

					//Realiza a leitura do xml de Retorno
					while (reader.Read())
					{
						if (reader.Depth == 0)
							continue;

						switch (reader.NodeType)
						{
							case XmlNodeType.Element:
								// Opens a barcode field; its name, value and datatype come from
								// the campo, codigo and tipo children.
								if (reader.LocalName == "dadosAdicCodigoBarra")
								{
									isCodigoBarra = true;
									addField = new AdditionalField();
									continue;
								}

								if (isCodigoBarra)
								{
									switch (reader.LocalName)
									{
										case "campo":
											isCampo = true;
											continue;
										case "codigo":
											isCodigo = true;
											continue;
										case "tipo":
											isTipoCodigo = true;
											continue;
									}
								}
								else
								{
									addField = new AdditionalField();
									addField.Name = "DADOSADIC_" + reader.LocalName;
								}

								break;
							case XmlNodeType.Text:
								if (isCodigoBarra)
								{
									if (isCampo)
									{
										addField.Name = "DADOSADIC_" + reader.Value.ReplaceCharactersInXML();
										continue;
									}

									if (isCodigo)
									{
										addField.Value = reader.Value.ReplaceCharactersInXML();
										continue;
									}

									if (isTipoCodigo)
									{
										addField.DataType = reader.Value.ReplaceCharactersInXML();
										continue;
									}
								}
								else
								{
									addField.Value = reader.Value.ReplaceCharactersInXML();
								}

								break;
							case XmlNodeType.CDATA:
								// The content of a CDATA section becomes the current field's
								// value.
								addField.Value = reader.Value.Replace("<![CDATA[", "").Replace("]]>", "").ReplaceCharactersInXML();
								break;
							case XmlNodeType.EndElement:
								// The closing barcode tag clears the flag and then falls through
								// to storage, so the whole barcode field is stored once. End tags
								// of its children only clear their own flags.
								if (reader.LocalName == "dadosAdicCodigoBarra")
									isCodigoBarra = false;

								if (isCodigoBarra)
								{
									switch (reader.LocalName)
									{
										case "campo":
											isCampo = false;
											continue;
										case "codigo":
											isCodigo = false;
											continue;
										case "tipo":
											isTipoCodigo = false;
											continue;
										default:
											continue;
									}
								}

								// A dotted name such as "DADOSADIC_obs.2" goes to group "00002"
								// and keeps its full name. Names containing "_INF." stay in
								// "normal".
								String superiorName = NormalAdditional;
								Int32 index = addField.Name.IndexOf(".");
								Int32 removeIndex = addField.Name.IndexOf("_INF.");
								if (index != -1 && removeIndex == -1)
								{
									superiorName = addField.Name.Substring(++index);
									superiorName = superiorName.PadLeft(5, '0');
								}

								// TryParse writes 0 when it fails, so a non-numeric total is reset
								// to -1, meaning not given.
								if (addField.Name.Equals("DADOSADIC_totalImpressoes") && !String.IsNullOrEmpty(addField.Value) && !Int32.TryParse(addField.Value, out _totalAddPrint))
								{
									_totalAddPrint = -1;
								}				

								List<AdditionalField> lstFields;
								if (!_additionals.TryGetValue(superiorName, out lstFields))
								{
									lstFields = new List<AdditionalField>();
									_additionals[superiorName] = lstFields;
								}
								lstFields.Add(addField);
								break;
						}

					}
				}

			}

		}

		/// <summary>
		/// Contingency is any tpEmis of C, 2 or 5. A null or empty AddDataXml is skipped.
		/// </summary>
		private void LoadGlodalDefinitions()
		{
			// The emission type is read from the ide element of the NF-e.
			String tpEmiss = _convert.XmlDocument.FindElement("ide", true).FindChild("tpEmis").ValueOrDefault();
			_contingency = tpEmiss == "C" || tpEmiss == "2" || tpEmiss == "5";

			// The XML is parsed again only when one of the two tags appears, so documents without
			// them keep the defaults.
			if (!String.IsNullOrEmpty(_convert.AddDataXml) && (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>")))
			{
				XDocument xAddData = XDocument.Parse(_convert.AddDataXml);
				String printNumber = xAddData.FindElement("PrintNumber").ValueOrDefault();
				// Convert.ToInt32 throws FormatException for non-numeric text.
				if (!String.IsNullOrWhiteSpace(printNumber))
					_printNumberFromDadosAdic = Convert.ToInt32(printNumber);

				String baseForm = xAddData.FindElement("BaseForm").ValueOrDefault();
				// A BaseForm tag that is present but blank clears any base form.
				if (!String.IsNullOrWhiteSpace(baseForm))
				{
					_baseForm = baseForm;
				}
				else
				{
					_baseForm = null;
				}
			}

		}

		/// <summary>
		/// Writes one register: the attribute name, the value, and a datatype element only when
		/// dataType is non-empty. Each register ends with a newline.
		/// </summary>
		private void MapFormsRegister(string tag, string value, string dataType, StringBuilder sb)
		{
			sb.Append("<register><attribute>");
			sb.Append(tag);
			sb.Append("</attribute><value>");
			sb.Append(value);
			sb.Append("</value>");
			if (!String.IsNullOrEmpty(dataType))
			{
				sb.Append("<datatype>" + dataType + "</datatype>");
			}
			sb.Append("</register>");
			sb.Append(Environment.NewLine);
		}

		/// <summary>
		/// Writes a register with no datatype element.
		/// </summary>
		private void MapFormsRegister(string tag, string value, StringBuilder sb)
		{
			this.MapFormsRegister(tag, value, null, sb);
		}

		#endregion

		#region Propriedades

		/// <summary>
		/// Overrides of the base engine's contract; FormatFields reflects the parameters of the
		/// latest Execute.
		/// </summary>
		public override IDictionary<String, MaskTypeEnum> MaskedFields { get { return _maskedFields; } }
		public override IDictionary<String, FormatField> FormatFields { get { return _formatFields; } }
        #endregion

    }
}
