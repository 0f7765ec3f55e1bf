/*
 * Writes an optional email from field 6 of its own line, then closes the toma element opened by
 * CTeOSInfCTeTomaHeaderCommand.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeTomaFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		private static readonly int email = 6;
		public CTeOSInfCTeTomaFooterCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			var values = Data.Split(Separator);
			try
			{
				AddOptionalTag("email", values[email], sb);
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Problema não identificado", ex.Message));
			}
			// This append sits after the try and catches instead of in finally. Because the
			// Exception catch records any failure of the lookup or AddOptionalTag, the tag is
			// still appended after a recorded error.
			sb.Append("</toma>");
		}
	}
}
