/*
 * Appends only the opening docAnt tag without reading Data, pairing with
 * CTeInfCTeNormDocAntFooterCommand.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormDocAntHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
        public CTeInfCTeNormDocAntHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
		{
			sb.Append("<docAnt>");
		}
	}
}
