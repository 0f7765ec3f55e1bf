/*
 * Closes the infCarga element left open by CTeInfCTeNormInfCargaHeaderCommand, first writing the
 * optional vCargaAverb taken from field 4 of this command's own record.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfCargaFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfCargaFooterCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var stringReader = new StringReader(Data))
			{
				var dataFields = stringReader.ReadLine().Split(Separator);
				try
				{
					// This overload is given the whole array and an index, so any bounds handling
					// happens inside the helper rather than here.
					AddOptionalTag("vCargaAverb", dataFields, vCargaAverb, sb);
				}
				catch (System.IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, "<infCarga>", "", "Falta Campos", e.Message));
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, "<infCarga>", "", "Problema não identificado", e.Message));
				}
				finally
				{
					// Closed here so that infCarga is balanced even after an error.
					sb.Append("</infCarga>");
				}
			}
		}
		/// <summary>
		/// Field 4 of the split line; fields 1 to 3 are not read by this command.
		/// </summary>
		private static readonly int vCargaAverb = 4;
	}
}
