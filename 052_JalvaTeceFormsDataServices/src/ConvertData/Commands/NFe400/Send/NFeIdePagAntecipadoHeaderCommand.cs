/*
 * Writes only the opening gPagAntecipado tag; NFePagAntecipadoFooterCommand writes the matching
 * close, with refNFe entries in between. It derives from AbstractTransformToXmlMDFe300 rather than
 * the NFe base.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdePagAntecipadoHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public NFeIdePagAntecipadoHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<gPagAntecipado>");
        }
    }
}
