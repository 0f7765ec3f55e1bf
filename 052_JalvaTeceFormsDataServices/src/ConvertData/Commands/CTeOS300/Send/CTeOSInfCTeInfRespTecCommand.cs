/*
 * Writes a complete infRespTec element from the first line of Data: CNPJ, xContato, email and fone
 * as required tags, then idCSRT and hashCSRT passed together as one group. The opening tag is
 * appended before the try and the closing tag in finally. A missing field therefore produces a
 * recorded error through Engine.CreateError and still leaves the element closed.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeInfRespTecCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
		private static readonly int CNPJ = 1;
		private static readonly int xContato = 2;
		private static readonly int email = 3;
		private static readonly int fone = 4;
		private static readonly int idCSRT = 5;
		private static readonly int hashCSRT = 6;

		public CTeOSInfCTeInfRespTecCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			using (var reader = new StringReader(Data))
			{
				sb.Append("<infRespTec>");
				// Only the first line is split; any further lines in Data are ignored.
				var values = reader.ReadLine().Split(Separator);

				try
				{
					AddTag("CNPJ", values[CNPJ], sb, ConhecimentoInfRespTec, "<infRespTec>");
					AddTag("xContato", values[xContato], sb, ConhecimentoInfRespTec, "<infRespTec>");
					AddTag("email", values[email], sb, ConhecimentoInfRespTec, "<infRespTec>");
					AddTag("fone", values[fone], sb, ConhecimentoInfRespTec, "<infRespTec>");

					// Unlike the other tags, each Tag here receives the whole array plus an index,
					// so the field lookup happens inside Tag rather than at this call.
					AddOptionalMandatoryTagGroup(sb, ConhecimentoInfRespTec, "<infRespTec>",
						new Tag("idCSRT", values, idCSRT, false),
						new Tag("hashCSRT", values, hashCSRT, false)
					);
				}
				catch (IndexOutOfRangeException ex)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfRespTec, "<infRespTec>", "", "Falta Campos", ex.Message));
				}
				catch (Exception ex)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfRespTec, "<infRespTec>", "", "Problema não identificado", ex.Message));
				}
				finally
				{
					sb.Append("</infRespTec>");
				}
			}
		}
    }
}
