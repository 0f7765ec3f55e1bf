/*
 * Opens an infCarga element and writes vCarga, proPred and xOutCat from one text record. Only
 * proPred goes through AddTag. The closing tag is not written here;
 * CTeInfCTeNormInfCargaFooterCommand appends it, so the two must run in that order.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfCargaHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfCargaHeaderCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var stringReader = new StringReader(Data))
			{
				var dataFields = stringReader.ReadLine().Split(Separator);
				sb.Append("<infCarga>");
				try
				{
					// Direct indexing throws on a short line, so a two-field line writes vCarga
					// and then fails on proPred at index 2.
					AddOptionalTag("vCarga", dataFields[vCarga], sb);
					// proPred is required, so it goes through AddTag like the other
					// required fields.
					AddTag("proPred", dataFields[proPred], sb, ConhecimentoInfCarga, "<infCarga>");
					AddOptionalTag("xOutCat", dataFields, xOutCat, sb);
				}
				catch (System.IndexOutOfRangeException e)
				{
					// Neither catch returns or closes the element, so infCarga stays open for the
					// footer command.
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, "<infCarga>", "", "Falta Campos", e.Message));
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, "<infCarga>", "", "Problema não identificado", e.Message));
				}
			}
		}
		private static readonly int vCarga = 1;
		private static readonly int proPred = 2;
		private static readonly int xOutCat = 3;
	}
}
