/*
 * Opens an infCteSub element and writes chCte from field 1 of one record through AddTag. The
 * element is left open for CTeInfCTeNormInfCteSubFooterCommand to close.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfCteSubHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
        public CTeInfCTeNormInfCteSubHeaderCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
		{
			using (var reader = new StringReader(Data))
			{
				sb.Append("<infCteSub>");
				var dataFields = reader.ReadLine().Split(Separator);
				try
				{
					AddTag("chCte", dataFields[chCte], sb, ConhecimentoInfCteSub, "<infCteSub>");
				}
				catch (System.IndexOutOfRangeException e)
				{
					// Returning here writes no closing tag, so infCteSub stays open in the buffer.
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteSub, "<infCteSub>", "", "Falta Campos", e.Message));
					return;
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteSub, "<infCteSub>", "", "Problema não identificado", e.Message));
					return;
				}
			}
		}
		/// <summary>
		/// Field 1 of the split line.
		/// </summary>
		private static readonly int chCte = 1;
	}
}
