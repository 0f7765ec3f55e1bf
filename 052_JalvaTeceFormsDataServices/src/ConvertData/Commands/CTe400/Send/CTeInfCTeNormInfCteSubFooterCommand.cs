/*
 * Closes the infCteSub element left open by CTeInfCTeNormInfCteSubHeaderCommand. When its record
 * has a third field, it first writes indAlteraToma.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfCteSubFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfCteSubFooterCommand(string data) : base(data) {}
        public void Execute(StringBuilder sb)
		{
			using (var reader = new StringReader(Data))
			{
				var dataFields = reader.ReadLine().Split(Separator);
				try
				{
					// The length guard makes the tag optional by position: a two-field line skips
					// it, while a three-field line reads index 2.
					if (dataFields.Length > 2)
					{
						AddOptionalTag("indAlteraToma", dataFields[indAlteraToma], sb);
					}
				}
				catch (System.IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteSub, "<infCteSub>", "", "Falta Campos", e.Message));
				}
				catch (System.Exception e)
				{
					Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteSub, "<infCteSub>", "", "Problema não identificado", e.Message));
				}
                
                // This is not in a finally, but both catches fall through to it, so infCteSub is
                // closed after a reported error too.
                sb.Append("</infCteSub>");
			}
		}
		private static readonly int indAlteraToma = 2;
	}
}
