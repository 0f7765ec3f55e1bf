/*
 * Appends only the opening infDoc tag without reading Data, pairing with
 * CTeInfCTeNormInfDocFooterCommand.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
        public CTeInfCTeNormInfDocHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
		{
			sb.Append("<infDoc>");
		}
	}
}
