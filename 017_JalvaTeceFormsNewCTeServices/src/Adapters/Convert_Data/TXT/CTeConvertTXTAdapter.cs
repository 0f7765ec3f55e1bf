/*
 * Converts a CT-e text file into XML request strings for the job's processor.
 * CreateTransformEngine picks and configures a TXT-to-XML engine from the file contents, the
 * output connection's version and the global conversion settings. ConvertUsingEngine then routes
 * on the file-name suffix to one converter per request kind. Each converter sets ProcessorType,
 * optionally verifies the text, transforms it, runs ReplaceCharactersInXML on the output and
 * appends zero or more XML strings to xmlData. Every converter except the consultation one stops
 * adding output once the engine's ListError is not empty.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.New.Core.Business.Impl.Adapters.Convert_Data.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;

namespace JalvaTec.eForms.New.CTeServices.Adapters.Convert_Data.TXT
{
	public class CTeConvertTXTAdapter : AbstractConvertTXTAdapter
	{
		/// <summary>
		/// Holds the cleaned engine output between the transform step and the split into xmlData;
		/// each converter overwrites it before reading it within the same call.
		/// </summary>
		private string xmlValido = string.Empty;
		/// <summary>
		/// Helper whose ReplaceCharactersInXML cleans the engine output in every converter here;
		/// the consultation path also uses it to build one request per key.
		/// </summary>
		private IXmlHelperCTe xmlHelperCTe = null;

		/// <summary>
		/// Typed view of TorrelioJob; the cast throws InvalidCastException when the job is not a
		/// TorrelioCteJobVO.
		/// </summary>
		private TorrelioCteJobVO cteJob { get { return (TorrelioCteJobVO)TorrelioJob; } }

		protected override AbstractTransformToXmlEngine CreateTransformEngine(string dataFile)
		{
			AbstractTransformToXmlEngine engineCTe = null;
			var connVO = (CteConnectionVO)TorrelioJob.TorrelioLinkComponent.OutputConnection;

			var outputConnectionVO = (CteConnectionVO)TorrelioJob.TorrelioLinkComponent.OutputConnection;
			var version = connVO.CabVersionSynchronous;
			// Engine choice, e.g.: a file containing "ENVIOSIMP" gets
			// TransformToXmlEngineCTeSimp400 for any version; otherwise version "3.00" gets
			// TransformToXmlEngineCTe300 and any other value, such as "4.00", gets
			// TransformToXmlEngineCTe400.
			engineCTe = dataFile.Contains("ENVIOSIMP") ? version.Equals("3.00") ? (AbstractTransformToXmlEngine)new TransformToXmlEngineCTeSimp400() : new TransformToXmlEngineCTeSimp400() : version.Equals("3.00") ? (AbstractTransformToXmlEngine)new TransformToXmlEngineCTe300() : new TransformToXmlEngineCTe400();
			engineCTe.Parans.AutomaticVerProc = ("JalvaTec CTe " + RegistryConfiguration.Instance.VersionThirdLevel).Trim();
			// In the central ambient, the version-tagged processing string set just above is
			// replaced by plain "CTe".
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) engineCTe.Parans.AutomaticVerProc = "CTe".Trim();
			engineCTe.Parans.UseOnlyDefaultNamespace = connVO.UseOnlyDefaultNamespace;
			engineCTe.IsConnectorSrv = true;
			// Space removal, check-digit calculation, automatic fields and the field separator all
			// come from the global conversion settings, not from the connection; the whole file
			// text is handed to the engine through Parans.StringTxt.
			engineCTe.Parans.RemoveSpacesEmpty = GeneralSettingsCache.ConversionConfig.XmlObject.RemoveEmptySpacesEnabled;
			engineCTe.Parans.CalcDigitVerifier = GeneralSettingsCache.ConversionConfig.XmlObject.DigitVerifierEnabled;
			engineCTe.Parans.InsertAutomaticFields = GeneralSettingsCache.ConversionConfig.XmlObject.InsertAutomaticFields;
			engineCTe.Parans.SplitterCharacter = GeneralSettingsCache.ConversionConfig.XmlObject.Separator;
			engineCTe.Parans.StringTxt = dataFile;
			engineCTe.Parans.Signature = SignatureState.InsertAssign;
			return engineCTe;
		}

		/// <summary>
		/// Dispatches on the file-name suffix with case-sensitive IndexOf; the test &gt; 0 needs at
		/// least one character before the suffix, so a path that is only the suffix, like any
		/// unmatched name, falls through to ConvertNormalCTe.
		/// </summary>
		protected override void ConvertUsingEngine(AbstractTransformToXmlEngine engine)
		{
			if (DocumentPath.IndexOf("-ped-inu.txt") > 0)
			{
				ConvertPedInu(engine);
			}
			else if (DocumentPath.IndexOf("-ped-can.txt") > 0)
			{
				ConvertPedCan(engine);
			}
			else if (DocumentPath.IndexOf("-cons.txt") > 0)
			{
				ConvertPedCons(engine);
			}
			else if (DocumentPath.IndexOf("-ped-can-inu.txt") > 0)
			{
				ConvertPedCanInu(engine);
			}
			else if (DocumentPath.IndexOf("-ped-abort.txt") > 0)
			{
				ConvertPedAbort(engine);
			}
			else if (DocumentPath.IndexOf("-ped-evt.txt") > 0)
			{
				ConvertPedEvt(engine);
			}
			else if (DocumentPath.IndexOf("-ped-ajuste.txt") > 0)
			{
				ConvertPedAjuste(engine);
			}
			else
			{
				ConvertNormalCTe(engine);
			}
		}
		/// <summary>
		/// Converts an emission batch: sets the synchronous header version when automatic fields
		/// are on, verifies when the job or the adapter asks for it, and on success splits the
		/// batch into one xmlData entry per document.
		/// </summary>
		private void ConvertNormalCTe(AbstractTransformToXmlEngine engine)
		{
			if (engine.Parans.InsertAutomaticFields)
			{

				if (cteJob.TorrelioLinkComponent?.OutputConnection != null)
				{
					engine.Parans.AutomaticVersion = ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).CabVersionSynchronous;
				}
			}
			ProcessorType = ProcessorEnum.NfeXml;
			// Verification fills ListError; any error here skips the transform below and leaves
			// xmlData unchanged.
			if (cteJob.ValidateDocumentsBeforeSend || ValidateSendDocuments)
				engine.VerifyText(TransformEngineEnum.TransformToGenericSefaz);

			xmlValido = string.Empty;
			if (engine.ListError.Count == 0)
			{
				xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformToGenericSefaz));

				// Errors raised during conversion clear xmlValido, so the split below is skipped.
				if (engine.ListError.Count > 0)
				{
					if (!((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).ConnectionCte400)
					{
						if (!(engine is TransformToXmlEngineCTeSimp400))
						{
							xmlValido = xmlValido.Replace("<enviCTe", "");
						}
					}

					// When documents were not validated up front but error integration is on, the
					// engine state is reset with RestartValues and the text is verified again with
					// the same transform kind.
					if (!cteJob.ValidateDocumentsBeforeSend && cteJob.UseErrorIntegration)
					{
						engine.RestartValues();
						engine.VerifyText(TransformEngineEnum.TransformToGenericSefaz);
					}

					xmlValido = string.Empty;
				}
			}

			// xmlValido is a field, so it is cleared above before each conversion.
			if (!string.IsNullOrEmpty(xmlValido))
			{
				var xdoc = XDocument.Parse(xmlValido);
				// Batch split: standard engines yield each CTe child of the first enviCTe element,
				// while the CTeSimp engine yields every CTeSimp element at any depth, one string
				// each with its own tags.
				if (!(engine is TransformToXmlEngineCTeSimp400))
				{
					xdoc.FindElement("enviCTe").FindChildren("CTe")
						.ForEach(x => xmlData.Add(x.ToString()));
				}
				else
				{
					xdoc.Descendants().Where(x => x.Name.LocalName == "CTeSimp").ToList()
						.ForEach(x => xmlData.Add(x.ToString()));
				}
			}
		}

		/// <summary>
		/// Abort requests are never verified first; the transform runs straight away and ListError
		/// is checked only afterwards.
		/// </summary>
		private void ConvertPedAbort(AbstractTransformToXmlEngine engine)
		{
			ProcessorType = ProcessorEnum.CteAbortagemXML;
			xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformToGenericAbortSefaz));

			if (engine.ListError.Count == 0)
			{
				var xDocument = XDocument.Parse(xmlValido);
				// x.ToString() serializes the whole element, tags included, so a key K is added as
				// "<abort><chave><chave>K</chave></chave></abort>".
				xDocument.FindElements("chave").ForEach(x => xmlData.Add("<abort><chave>" + x.ToString() + "</chave></abort>"));
			}
		}

		/// <summary>
		/// Combined cancel-and-nullify requests are verified only when the job validates up front,
		/// no AutomaticVersion is set, and the whole cleaned output becomes one entry.
		/// </summary>
		private void ConvertPedCanInu(AbstractTransformToXmlEngine engine)
		{
			ProcessorType = ProcessorEnum.CteCancInutGenerico;
			if (cteJob.ValidateDocumentsBeforeSend)
				engine.VerifyText(TransformEngineEnum.TransformCancInutToGenericSefaz);

			if (engine.ListError.Count == 0)
			{
				xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformCancInutToGenericSefaz));

				if (engine.ListError.Count == 0)
					xmlData.Add(xmlValido);
			}
		}

		/// <summary>
		/// Consultation: one request per "cte" element, built by CreateXmlConsultCTe from the
		/// connection, that element's value and the file-wide tpConsulta. ListError is not checked,
		/// and XDocument.Parse throws XmlException if the engine output is not well-formed.
		/// </summary>
		private void ConvertPedCons(AbstractTransformToXmlEngine engine)
		{
			if (engine.Parans.InsertAutomaticFields)
			{
				if (cteJob.TorrelioLinkComponent?.OutputConnection != null)
				{
					engine.Parans.AutomaticVersion = ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).CabVersionConsultation;
				}
			}
			ProcessorType = ProcessorEnum.CteConsultagGenerico;
			xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformConsultToGenericSefaz));
			var xdoc = XDocument.Parse(xmlValido);
			var tpConsulta = xdoc.FindElement("tpConsulta").ValueOrDefault();

			xdoc.FindElements("cte").ForEach(x =>
			{
				var consultaCTe = xmlHelperCTe.CreateXmlConsultCTe((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection, x.ValueOrDefault(), tpConsulta);
				xmlData.Add(consultaCTe);
			});

		}


		/// <summary>
		/// Cancellation uses the canceling header version; on a transform error with error
		/// integration on and no up-front validation, the engine is reset and verified again, and
		/// nothing is added.
		/// </summary>
		private void ConvertPedCan(AbstractTransformToXmlEngine engine)
		{
			if (engine.Parans.InsertAutomaticFields)
			{

				if (cteJob.TorrelioLinkComponent?.OutputConnection != null)
				{
					engine.Parans.AutomaticVersion = ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).CabVersionCanceling;
				}
			}

			ProcessorType = ProcessorEnum.CteCancelamentoXML;
			if (cteJob.ValidateDocumentsBeforeSend)
				engine.VerifyText(TransformEngineEnum.TransformCancToGenericSefaz);

			if (engine.ListError.Count == 0)
			{
				xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformCancToGenericSefaz));

				if (engine.ListError.Count == 0)
				{
					xmlData.Add(xmlValido);
				}
				else
				{
					if (!cteJob.ValidateDocumentsBeforeSend && cteJob.UseErrorIntegration)
					{
						engine.RestartValues();
						engine.VerifyText(TransformEngineEnum.TransformCancToGenericSefaz);
					}
				}
			}
		}

		/// <summary>
		/// Nullification uses the nullify header version; the whole cleaned output becomes a single
		/// xmlData entry only when neither verification nor transform reported errors.
		/// </summary>
		private void ConvertPedInu(AbstractTransformToXmlEngine engine)
		{
			if (engine.Parans.InsertAutomaticFields)
			{

				if (cteJob.TorrelioLinkComponent?.OutputConnection != null)
				{
					engine.Parans.AutomaticVersion = ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).CabVersionNullify;
				}
			}
			ProcessorType = ProcessorEnum.CteInutilizacaoXML;
			if (cteJob.ValidateDocumentsBeforeSend)
				engine.VerifyText(TransformEngineEnum.TransformInuToGenericSefaz);

			if (engine.ListError.Count == 0)
			{
				xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformInuToGenericSefaz));
				if (engine.ListError.Count == 0)
					xmlData.Add(xmlValido);
			}
		}

		/// <summary>
		/// Events use the event header version, and each eventoCTe element of the cleaned output is
		/// added as its own entry.
		/// </summary>
		private void ConvertPedEvt(AbstractTransformToXmlEngine engine)
		{
			ProcessorType = ProcessorEnum.CteEventosNoEventGeric;
			if (engine.Parans.InsertAutomaticFields)
			{

				if (TorrelioJob.TorrelioLinkComponent?.OutputConnection != null)
				{
					engine.Parans.AutomaticVersion = ((CteConnectionVO)TorrelioJob.TorrelioLinkComponent.OutputConnection).CabVersionEvent;
				}
			}

			// TorrelioJob is cast to TorrelioEletronicJobVO here instead of the CTe job type used
			// elsewhere.
			if (((TorrelioEletronicJobVO)TorrelioJob).ValidateDocumentsBeforeSend)
				engine.VerifyText(TransformEngineEnum.TransformToGenericEvent);

			if (engine.ListError.Count == 0)
			{
				xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformToGenericEvent));

				if (engine.ListError.Count == 0)
				{
					var xDoc = XDocument.Parse(xmlValido);
					var eventos = xDoc.FindElements("eventoCTe");
					eventos.ForEach(x => xmlData.Add(x.ToString()));
				}
			}
		}

		/// <summary>
		/// Adjustment, e.g. keys "K1", blank and "K2" with integrarStatusFinal "S" give two
		/// entries,
		/// "&lt;ajustar&gt;&lt;chave&gt;K1&lt;/chave&gt;&lt;integrarStatusFinal&gt;S&lt;/integrarStatusFinal&gt;&lt;/ajustar&gt;"
		/// and the same for K2; blank keys are skipped and the status tag is left out when empty.
		/// </summary>
		private void ConvertPedAjuste(AbstractTransformToXmlEngine engine)
		{
			ProcessorType = ProcessorEnum.CteAjusteXML;

			xmlValido = xmlHelperCTe.ReplaceCharactersInXML(engine.TransformTextToXml(TransformEngineEnum.TransformToGenericAjusteSefaz));

			if (engine.ListError.Count == 0)
			{
				var xDocument = XDocument.Parse(xmlValido);
				var forceAutomateType = xDocument.FindElement("integrarStatusFinal").ValueOrDefault();
				var chaves = xDocument.FindElements("chave");

				foreach (var chave in chaves.Where(x => !string.IsNullOrWhiteSpace(x.ValueOrDefault())))
				{
					var sb = new StringBuilder();
					sb.AppendFormat("<ajustar><chave>{0}</chave>", chave.ValueOrDefault());
					if (!string.IsNullOrEmpty(forceAutomateType))
					{
						sb.AppendFormat("<integrarStatusFinal>{0}</integrarStatusFinal>", forceAutomateType);
					}
					sb.Append("</ajustar>");
					xmlData.Add(sb.ToString());
				}
			}
		}
	}
}
