/*
 * Opens the vPrest element and writes the required vTPrest and vRec from fields 1 and 2, leaving
 * the element open for CTeOSInfCTeVPrestFooterCommand to close. Errors are recorded through
 * Engine.CreateError. There is no finally here, so a failure leaves the opening tag in the
 * builder.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeVPrestHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		private static readonly int vTPrest = 1;
		private static readonly int vRec = 2;

		public CTeOSInfCTeVPrestHeaderCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			var values = Data.Split(Separator);
			try
			{
				// The opening tag is appended before the field lookups, so it is written even when
				// vTPrest is missing.
				sb.Append("<vPrest>");
				AddTag("vTPrest", values[vTPrest], sb, ConhecimentoVPrest, "<vPrest>");
				AddTag("vRec", values[vRec], sb, ConhecimentoVPrest, "<vPrest>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrest, "<vPrest>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrest, "<vPrest>", "", "Problema não identificado", ex.Message));
			}
		}
	}
}
