/*
 * Opens the rodoOS element for one delimited input line and writes one registration child, chosen
 * by the length of field 1. A missing field or any other exception is recorded through
 * Engine.CreateError instead of being thrown. This command appends no closing tag.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		private static readonly int TAF_NroRegEstadual = 1;
		public CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			var values = Data.Split(Separator);
			try
			{
				sb.Append("<rodoOS>");
                // Only a value of exactly 12 characters becomes TAF. For example, a 12-character
                // value is written as TAF, while an 11-character or empty value goes to
                // NroRegEstadual.
                if (values[TAF_NroRegEstadual].Length == 12) { AddTag("TAF", values[TAF_NroRegEstadual], sb, ConhecimentoRodoOS, "<rodoOS>"); }
                else AddTag("NroRegEstadual", values[TAF_NroRegEstadual], sb, ConhecimentoRodoOS, "<rodoOS>");
            }
			catch (IndexOutOfRangeException ex)
			{
			    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOS, "<rodoOS>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOS, "<rodoOS>", "", "Problema não identificado", ex.Message));
			}
        }
    }
}
