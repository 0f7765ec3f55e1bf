/*
 * Appends only the opening idDocAnt tag and never reads Data, leaving
 * CTeInfCTeNormDocAntEmiIdFooterCommand to close the element.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormDocAntEmiIdHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
        public CTeInfCTeNormDocAntEmiIdHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
		{
			sb.Append("<idDocAnt>");
		}
	}
}
