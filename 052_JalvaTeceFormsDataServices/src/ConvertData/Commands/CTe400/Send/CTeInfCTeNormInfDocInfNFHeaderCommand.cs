/*
 * Opens an infNF element and fills it from one text record of positional fields. nRoma, nPed,
 * nPeso, PIN and dPrev go through AddOptionalTag, and mod through nCFOP through AddTag, all in
 * field order. The element is not closed here; CTeInfCTeNormInfDocInfNFFooterCommand appends the
 * closing tag, so anything written to the buffer between the two ends up inside infNF.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfNFHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfDocInfNFHeaderCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var stringReader = new StringReader(Data))
			{
				sb.Append("<infNF>");
                var dataFields = stringReader.ReadLine().Split(Separator);
				try
				{
					// Optional fields are still indexed directly, so a line must reach index 16,
					// which is seventeen fields. A fifteen-field line writes through nPeso, then
					// fails on PIN at index 15.
					AddOptionalTag("nRoma", dataFields[nRoma], sb);
					AddOptionalTag("nPed", dataFields[nPed], sb);
					AddTag("mod", dataFields[mod], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("serie", dataFields[serie], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("nDoc", dataFields[nDoc], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("dEmi", dataFields[dEmi], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("vBC", dataFields[vBC], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("vICMS", dataFields[vICMS], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("vBCST", dataFields[vBCST], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("vST", dataFields[vST], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("vProd", dataFields[vProd], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("vNF", dataFields[vNF], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddTag("nCFOP", dataFields[nCFOP], sb, ConhecimentoInfDocInfNF, "<infNF>");
					AddOptionalTag("nPeso", dataFields[nPeso], sb);
					AddOptionalTag("PIN", dataFields[PIN], sb);
					AddOptionalTag("dPrev", dataFields[dPrev], sb);
				}
				catch (System.IndexOutOfRangeException e)
				{
					// Both catches return without a closing tag, keeping whatever tags were
					// already appended.
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfNF, "<infNF>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfNF, "<infNF>", "", "Problema não identificado", e.Message));
					return;
				}
			}
		}

		/// <summary>
		/// Positions in the split line, in the same order the tags are written; index 0 is not
		/// read.
		/// </summary>
		private readonly static int nRoma = 1;
       private readonly static int nPed = 2;
       private readonly static int mod = 3;
       private readonly static int serie = 4;
       private readonly static int nDoc = 5;
       private readonly static int dEmi = 6;
       private readonly static int vBC = 7;
       private readonly static int vICMS = 8;
       private readonly static int vBCST = 9;
       private readonly static int vST = 10;
       private readonly static int vProd = 11;
       private readonly static int vNF = 12;
       private readonly static int nCFOP = 13;
       private readonly static int nPeso = 14;
       private readonly static int PIN = 15;
       private readonly static int dPrev = 16;
	}
}
