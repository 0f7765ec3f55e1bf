/*
 * Writes one complete Comp element from one delimited line: a required xNome from field 1 and a
 * required vComp from field 2. Errors from a short line, or from anywhere else, are recorded
 * through Engine.CreateError. The finally block closes Comp either way, so each call leaves a
 * balanced element.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeVPrestCompCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		private static readonly int xNome = 1;
		private static readonly int vComp = 2;

		public CTeOSInfCTeVPrestCompCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			// Split runs before the try, so an exception it raises is not caught here.
			var values = Data.Split(Separator);
			try
			{
				sb.Append("<Comp>");
				AddTag("xNome", values[xNome], sb, ConhecimentoVPrestComp, "<Comp>");
				AddTag("vComp", values[vComp], sb, ConhecimentoVPrestComp, "<Comp>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrestComp, "<Comp>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrestComp, "<Comp>", "", "Problema não identificado", ex.Message));
			}
			finally
			{
				sb.Append("</Comp>");
			}
		}
	}
}
