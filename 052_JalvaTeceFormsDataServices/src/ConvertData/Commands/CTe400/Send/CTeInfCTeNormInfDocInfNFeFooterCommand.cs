/*
 * Appends only the closing infNFe tag without reading Data, pairing with
 * CTeInfCTeNormInfDocInfNFeHeaderCommand.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfNFeFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
        public CTeInfCTeNormInfDocInfNFeFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
		{
			sb.Append("</infNFe>");
		}
	}
}
