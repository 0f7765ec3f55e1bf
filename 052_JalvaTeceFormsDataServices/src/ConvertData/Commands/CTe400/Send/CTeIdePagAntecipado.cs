/*
 * Wraps the gPagAntecipado group: the header command appends only the opening tag, and the footer
 * appends only the closing tag. Neither command reads its Data. Whatever is appended to the same
 * StringBuilder between the two calls becomes the group's content, so the footer must follow the
 * header.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdePagAntecipadoFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeIdePagAntecipadoFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gPagAntecipado>");
        }
    }

    public class CTeIdePagAntecipadoHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeIdePagAntecipadoHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<gPagAntecipado>");
        }
    }
}
