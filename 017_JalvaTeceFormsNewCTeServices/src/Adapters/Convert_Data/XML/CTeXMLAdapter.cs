/*
 * Prepares an XML CT-e file for its processor without a text conversion step. Parse gets the
 * XmlHelperCTe helper from the Spring context, canonicalizes the document, replaces characters and
 * may strip accents, then sets ProcessorType from the lowercased file-name suffix. Most request
 * kinds pass the whole cleaned XML on as a single xmlData entry, while abort and adjustment files
 * can be split per key. Files with no known suffix are split into one entry per CTe and CTeSimp
 * element, with verProc rewritten. Document, DocumentPath and TorrelioJob must be set before
 * Parse, which rebuilds xmlData on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.CTeServices.Adapters.Convert_Data.XML
{
	public class CTeXMLAdapter : IConvertXMLAdapter
	{
		#region Propriedade da interface IXmlConvertAdapter

		public string Document { get; set; }
		public List<string> xmlData { get; set; }
		public ProcessorEnum ProcessorType { get; set; }
		public string DocumentPath { get; set; }
		public TorrelioJobVO  TorrelioJob { get; set; }

		#endregion Propriedade da interface IXmlConvertAdapter

		#region Metodo da Interface IXmlConvertAdapter

		public void Parse()
		{
			// NfeXml is the default kept only by the per-document path at the end; every suffix
			// branch overwrites it.
			ProcessorType = ProcessorEnum.NfeXml;

			XDocument xDoc = null;
			var xmlHelper = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");
			xmlData = new List<string>();
			var xml = xmlHelper.MakeCanonical(Document);

			xml = xmlHelper.ReplaceCharactersInXML(xml);

			// Accent and special-character removal runs when either the global setting or the
			// job's field setting enables it, after canonicalization and character replacement.
			if (GeneralSettingsCache.ConversionConfig.XmlObject.RemoveSpecialAndAccentedCharEnabled || TorrelioJob.JobConfigXmlObject.Fields.RemoveSpecialAndAccentedCharacters)
				xml = xmlHelper.RemoveSpecialAndAccentedCharactersFromXml(xml);

			// Suffixes match anywhere in the lowercased path and the first matching check wins;
			// none of the suffixes is a substring of another.
			if (DocumentPath.ToLower().IndexOf("-ped-can.xml") > -1)
			{
				ProcessorType = ProcessorEnum.CteCancelamentoXML;
				xmlData.Add(xml);
				return;
			}

			if (DocumentPath.ToLower().IndexOf("-ped-inu.xml") > -1)
			{
				ProcessorType = ProcessorEnum.CteInutilizacaoXML;
				xmlData.Add(xml);
				return;
			}

			if (DocumentPath.ToLower().IndexOf("-imp.xml") > -1)
			{
				ProcessorType = ProcessorEnum.Impressao;
				xmlData.Add(xml);
				return;
			}

			// -reimp.xml goes to the same Impressao processor as -imp.xml.
			if (DocumentPath.ToLower().IndexOf("-reimp.xml") > -1)
			{
				ProcessorType = ProcessorEnum.Impressao;
				xmlData.Add(xml);
				return;
			}

			if (DocumentPath.ToLower().IndexOf("-cons.xml") > -1)
			{
				ProcessorType = ProcessorEnum.CteConsultagGenerico;
				xmlData.Add(xml);
				return;
			}

			if (DocumentPath.ToLower().IndexOf("-ped-can-inu.xml") > -1)
			{
				ProcessorType = ProcessorEnum.CteCancInutGenerico;
				xmlData.Add(xml);
				return;
			}

			if (DocumentPath.ToLower().IndexOf("-ped-abort.xml") > -1)
			{
				xDoc = XDocument.Parse(xml);
				ProcessorType = ProcessorEnum.CteAbortagemXML;

				// This is a plain-text search: if forceAutomateType or xJust appears anywhere, the
				// whole document is one entry; otherwise each chave child of the first abort
				// element is wrapped on its own, serialized element included.
				if (xml.Contains("forceAutomateType") || xml.Contains("xJust"))
				{
					xmlData.Add(xDoc.ToString());
				}
				else
				{
					xDoc.FindElement("abort").FindChildren("chave").ForEach(x =>
					{
						xmlData.Add("<abort><chave>" + x.ToString() + "</chave></abort>");
					});
				}

				return;
			}

			// Same per-key split as the text adapter's ConvertPedAjuste: blank keys are skipped
			// and integrarStatusFinal is added only when non-empty.
			if (DocumentPath.ToLower().IndexOf("-ped-ajuste.xml") > -1)
			{
				ProcessorType = ProcessorEnum.CteAjusteXML;

				var xDocument = XDocument.Parse(xml);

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

				return;
			}

			if (DocumentPath.ToLower().IndexOf("-ped-evt.xml") > -1)
			{
				var xDocument = XDocument.Parse(xml);
				ProcessorType = ProcessorEnum.CteEventosNoEventGeric;
				xmlData.Add(xml);
				return;
			}

			// verProc is rebuilt from the registry version, e.g. "<verProc>JalvaTec CTe
			// 4.6.1</verProc>" when VersionThirdLevel is "4.6.1".
			var userVersionCTe = ("<verProc>JalvaTec CTe " + RegistryConfiguration.Instance.VersionThirdLevel).Trim() + "</verProc>";
			xDoc = XDocument.Parse(xml);
			// All CTe elements are added before any CTeSimp elements, so xmlData follows that
			// grouping rather than document order.
			ProcessElement("CTe", xDoc, xmlData, userVersionCTe);
			ProcessElement("CTeSimp", xDoc, xmlData, userVersionCTe);
		}

		/// <summary>
		/// Outside the central ambient, takes the first &lt;verProc&gt;…&lt;/verProc&gt; span (10
		/// is the length of "&lt;/verProc&gt;") and replaces it with verProc; String.Replace
		/// changes every identical span in the element. An element without a verProc tag gives
		/// startTag -1, and Substring then throws ArgumentOutOfRangeException.
		/// </summary>
		private void ProcessElement(string elementName, XDocument xDoc, List<string> xmlData, string verProc)
		{
			xDoc.FindElements(elementName).ForEach(x =>
			{
				var xml = x.ToString();
				if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
				{
					var startTag = xml.IndexOf("<verProc>");
					var endTag = xml.IndexOf("</verProc>") + 10;
					var tagContent = xml.Substring(startTag, endTag - startTag);
					xml = xml.Replace(tagContent, verProc);
				}

				xmlData.Add(xml);
			});
		}

		#endregion Metodo da Interface IXmlConvertAdapter
	}
}
