/*
 * Builds a complete idDocAntPap element from one text record, writing tpDoc, serie, subser, nDoc
 * and dEmi in that order. Only subser goes through AddOptionalTag. A failure is reported to Engine
 * under the same section code and tag used by AddTag, and the finally closes the element either
 * way.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormDocAntEmiIdPapCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormDocAntEmiIdPapCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var reader = new StringReader(Data))
			{
				sb.Append("<idDocAntPap>");
				// Data must hold at least one line; this split runs outside the try, so anything
				// it throws is not caught here.
				var dataFields = reader.ReadLine().Split(Separator);
				try
				{
					AddTag("tpDoc", dataFields[tpDoc], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
					AddTag("serie", dataFields[serie], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
					AddOptionalTag("subser", dataFields[subser], sb);
					AddTag("nDoc", dataFields[nDoc], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
					AddTag("dEmi", dataFields[dEmi], sb, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>");
				}
				catch (System.IndexOutOfRangeException e)
				{
					// Tags appended before the failing index stay in the buffer, ahead of the
					// closing tag.
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine,ConhecimentoDocAntEmiDocAntIdDocAntPap, "<idDocAntPap>", "", "Problema não identificado", e.Message));
					return;
				}
				finally
				{
					sb.Append("</idDocAntPap>");
				}
			}
		}
		/// <summary>
		/// Positions in the split line. dEmi at index 5 needs six fields, so a five-field line
		/// writes up to nDoc and then fails.
		/// </summary>
		private static readonly int tpDoc = 1;
		private static readonly int serie = 2;
		private static readonly int subser =3;
		private static readonly int nDoc = 4;
		private static readonly int dEmi = 5;
	}
}
