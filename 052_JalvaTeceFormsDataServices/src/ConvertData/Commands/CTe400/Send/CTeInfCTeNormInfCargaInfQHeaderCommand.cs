/*
 * Writes one complete infQ element with cUnid, tpMed and qCarga, each added through AddTag, from a
 * single text record. The opening tag goes out before parsing and the finally closes it, so the
 * element balances whether parsing succeeds or an error is reported to Engine.
 */
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfCargaInfQHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfCargaInfQHeaderCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var reader = new StringReader(Data))
			{
				sb.Append("<infQ>");
				// The split sits outside the try, so Data must contain at least one line.
				var dataFields = reader.ReadLine().Split(Separator);
				try
				{
					AddTag("cUnid", dataFields[cUnid], sb, ConhecimentoInfQ, "<infQ>");
					AddTag("tpMed", dataFields[tpMed], sb, ConhecimentoInfQ, "<infQ>");
					AddTag("qCarga", dataFields[qCarga], sb, ConhecimentoInfQ, "<infQ>");
				}
				catch (System.IndexOutOfRangeException e)
				{
					// Returning still runs the finally, closing infQ after any tags already
					// written.
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfQ, "<infQ>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfQ, "<infQ>", "", "Problema não identificado", e.Message));
					return;
				}
				finally
				{
					sb.Append("</infQ>");
				}
			}
		}
		/// <summary>
		/// qCarga at index 3 means a line needs at least four fields.
		/// </summary>
		private static readonly int cUnid = 1;
		private static readonly int tpMed = 2;
		private static readonly int qCarga = 3;
	}
}
