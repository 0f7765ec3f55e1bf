/*
 * Appends a fixed <pgtoVinc> without reading Data. The <pgto> elements from CTePgtoVincPgtoCommand
 * go after it, and CTePgtoVincFooterCommand closes it. Its base class is
 * AbstractTransformToXmlCTe400, not the CTeSimp400 base of the other commands here.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTePgtoVincHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTePgtoVincHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<pgtoVinc>");
        }
    }
}
