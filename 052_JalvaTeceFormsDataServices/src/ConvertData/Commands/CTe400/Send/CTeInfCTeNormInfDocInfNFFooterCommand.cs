/*
 * Appends only the closing infNF tag without reading Data, pairing with
 * CTeInfCTeNormInfDocInfNFHeaderCommand.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfNFFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
        public CTeInfCTeNormInfDocInfNFFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
		{
			sb.Append("</infNF>");
		}
	}
}
