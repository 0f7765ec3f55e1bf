/*
 * Writes a complete infDCe element containing chave from field 1 of one text record, added through
 * AddTag. Errors are reported to Engine.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfDCeCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfDocInfDCeCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var stringReader = new StringReader(Data))
			{
				var dataFields = stringReader.ReadLine().Split(Separator);
				// This is opened only after the split, so an exception from reading Data leaves no
				// unmatched tag.
				sb.Append("<infDCe>");
				try
				{
					AddTag("chave", dataFields[chave], sb, ConhecimentoInfDocInfDCe, "<infDCe>");
				}
				catch (System.IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfDCe, "<infDCe>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfDCe, "<infDCe>", "", "Problema não identificado", e.Message));
					return;
				}
				finally
				{
					// The finally runs on the return paths too, so infDCe is closed after an
					// error.
					sb.Append("</infDCe>");
				}
			}
		}
		private static readonly int chave = 1;
	}
}
