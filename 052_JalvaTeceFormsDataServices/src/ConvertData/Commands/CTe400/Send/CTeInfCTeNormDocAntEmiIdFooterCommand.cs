/*
 * Appends only the closing idDocAnt tag. It must run after CTeInfCTeNormDocAntEmiIdHeaderCommand
 * so the element balances, and Data is never read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormDocAntEmiIdFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
        public CTeInfCTeNormDocAntEmiIdFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
		{
			sb.Append("</idDocAnt>");
		}
	}
}
