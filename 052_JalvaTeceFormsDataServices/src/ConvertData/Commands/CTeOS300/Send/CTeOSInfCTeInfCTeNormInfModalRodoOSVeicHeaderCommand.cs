/*
 * Opens the veic element and writes placa and an optional RENAVAM from one delimited line, then
 * leaves the element open. CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand appends the UF
 * child and the closing tag, so this header must run before that footer. Errors are recorded
 * through Engine.CreateError rather than thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		private static readonly int placa = 1;
		private static readonly int RENAVAM = 2;
		public CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			var values = Data.Split(Separator);
			try
			{
				sb.Append("<veic>");
                AddTag("placa", values[placa], sb, ConhecimentoRodoOSVeic, "<veic>");
                // RENAVAM is indexed before the optional call is made, so a line without field 2
                // still fails with the missing-fields error.
                AddOptionalTag("RENAVAM", values[RENAVAM], sb);
            }
			catch (IndexOutOfRangeException ex)
			{
			    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Problema não identificado", ex.Message));
			}
		}
	}
}
