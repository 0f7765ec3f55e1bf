/*
 * Closes the veic element opened by CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand, first
 * writing a UF child taken from field 3 of this command's own line. The closing tag is in finally,
 * so it is appended even when the field is missing and the error goes to Engine.CreateError.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Only index 3 of this line is read; fields 1 and 2 are not used by this command.
		/// </summary>
		private static readonly int UF = 3;
		public CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			var values = Data.Split(Separator);
			try
			{
				AddTag("UF", values[UF], sb, ConhecimentoRodoOSVeic, "<veic>");
			}
			catch (IndexOutOfRangeException ex)
			{
			    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<veic>", "", "Problema não identificado", ex.Message));
			}
			finally
			{
				sb.Append("</veic>");
			}
		}
	}
}
