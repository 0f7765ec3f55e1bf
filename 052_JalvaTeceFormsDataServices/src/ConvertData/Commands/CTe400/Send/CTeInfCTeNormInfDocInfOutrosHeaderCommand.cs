/*
 * Opens an infOutros element and writes tpDoc through AddTag, then descOutros, nDoc, dEmi,
 * vDocFisc and dPrev through AddOptionalTag, from one record.
 * CTeInfCTeNormInfDocInfOutrosFooterCommand appends the closing tag, so the element is left open
 * here, even after an error.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfOutrosHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfDocInfOutrosHeaderCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var stringReader = new StringReader(Data))
			{
				var dataFields = stringReader.ReadLine().Split(Separator);
				try
				{
					// The tag is written before any indexing, so a short line still leaves
					// infOutros opened.
					sb.Append("<infOutros>");
					AddTag("tpDoc", dataFields[tpDoc], sb, ConhecimentoInfDocInfOutros, "<infOutros>");
					AddOptionalTag("descOutros", dataFields[descOutros], sb);
					AddOptionalTag("nDoc", dataFields[nDoc], sb);
					AddOptionalTag("dEmi", dataFields[dEmi], sb);
					AddOptionalTag("vDocFisc", dataFields[vDocFisc], sb);
					AddOptionalTag("dPrev", dataFields[dPrev], sb);
				}
				catch (System.IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfOutros, "<infOutros>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfOutros, "<infOutros>", "", "Problema não identificado", e.Message));
					return;
				}
			}
		}

		/// <summary>
		/// Every optional field is indexed directly, so a line needs seven fields (indexes 0 to 6);
		/// a six-field line fails on dPrev.
		/// </summary>
		private readonly static int tpDoc = 1;
        private readonly static int descOutros = 2;
        private readonly static int nDoc = 3;
        private readonly static int dEmi = 4;
        private readonly static int vDocFisc = 5;
        private readonly static int dPrev = 6;
	}
}
