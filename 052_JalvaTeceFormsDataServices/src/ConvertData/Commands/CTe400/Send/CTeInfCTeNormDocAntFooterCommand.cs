/*
 * Appends only the closing docAnt tag without reading Data, pairing with
 * CTeInfCTeNormDocAntHeaderCommand.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormDocAntFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormDocAntFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
		{
			sb.Append("</docAnt>");
		}
	}
}
