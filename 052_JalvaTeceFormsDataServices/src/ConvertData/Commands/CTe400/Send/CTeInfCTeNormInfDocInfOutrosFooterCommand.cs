/*
 * Appends only the closing infOutros tag without reading Data, pairing with
 * CTeInfCTeNormInfDocInfOutrosHeaderCommand.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfOutrosFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
	{
		public CTeInfCTeNormInfDocInfOutrosFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
		{
			sb.Append("</infOutros>");
		}
	}
}
