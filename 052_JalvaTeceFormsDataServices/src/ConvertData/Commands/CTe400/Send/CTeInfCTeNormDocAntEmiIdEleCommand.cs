/*
 * Turns the first line of Data into a complete idDocAntEle element holding the single required
 * chCTe value, appended to the shared buffer. Errors go to Engine, and the element is closed in
 * the finally.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormDocAntEmiIdEleCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormDocAntEmiIdEleCommand(string data) : base(data) { }
		public void Execute(StringBuilder sb)
		{
			using (var reader = new StringReader(Data))
			{
				sb.Append("<idDocAntEle>");
				var dataFields = reader.ReadLine().Split(Separator);
				try
				{
					AddTag("chCTe", dataFields[chCTe], sb, ConhecimentoDocAntEmiDocAntIdDocAntEle, "<idDocAntEle>");
				}
				catch (System.IndexOutOfRangeException e)
				{
					// Returning here still runs the finally, so the closing tag is written even
					// when chCTe is missing.
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAntIdDocAntEle, "<idDocAntEle>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAntIdDocAntEle, "<idDocAntEle>", "", "Problema não identificado", e.Message));
					return;
				}
				finally
				{
					sb.Append("</idDocAntEle>");
				}
			}
		}
		/// <summary>
		/// Field 1 of the split line; index 0 is not read by this command.
		/// </summary>
		private static readonly int chCTe = 1;
	}
}
