/*
 * Writes a complete enderToma element from one delimited line whose fields 1 to 10 map to address
 * children. Required parts go through AddTag with ConhecimentoTomaEnderToma for error reporting,
 * while xCpl, CEP, cPais and xPais go through AddOptionalTag. The call order fixes the child order
 * in the output. The opening tag is appended before Split and the closing tag in finally, so after
 * a failure recorded through Engine.CreateError the element is still closed.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeTomaEnderTomaCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		private static readonly int xLgr = 1;
		private static readonly int nro = 2;
		private static readonly int xCpl = 3;
		private static readonly int xBairro = 4;
		private static readonly int cMun = 5;
		private static readonly int xMun = 6;
		private static readonly int CEP = 7;
		private static readonly int UF = 8;
		private static readonly int cPais = 9;
		private static readonly int xPais = 10;

		public CTeOSInfCTeTomaEnderTomaCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			sb.Append("<enderToma>");
			var values = Data.Split(Separator);
			try
			{
				// Each index is evaluated just before its own call. A line with fewer than 11
				// fields stops at the first missing index: the children before it are already
				// written and the rest are absent.
				AddTag("xLgr", values[xLgr], sb, ConhecimentoTomaEnderToma, "<enderToma>");
				AddTag("nro", values[nro], sb, ConhecimentoTomaEnderToma, "<enderToma>");
				AddOptionalTag("xCpl", values[xCpl], sb);
				AddTag("xBairro", values[xBairro], sb, ConhecimentoTomaEnderToma, "<enderToma>");
				AddTag("cMun", values[cMun], sb, ConhecimentoTomaEnderToma, "<enderToma>");
				AddTag("xMun", values[xMun], sb, ConhecimentoTomaEnderToma, "<enderToma>");
				AddOptionalTag("CEP", values[CEP], sb);
				AddTag("UF", values[UF], sb, ConhecimentoTomaEnderToma, "<enderToma>");
				AddOptionalTag("cPais", values[cPais], sb);
				AddOptionalTag("xPais", values[xPais], sb);
			}
			catch (IndexOutOfRangeException ex)
			{
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoTomaEnderToma, "<enderToma>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoTomaEnderToma, "<enderToma>", "", "Problema não identificado", ex.Message));
			}
			finally
			{
				sb.Append("</enderToma>");
			}
		}
	}
}
