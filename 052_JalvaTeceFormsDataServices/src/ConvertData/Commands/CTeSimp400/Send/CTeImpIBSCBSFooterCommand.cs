/*
 * Appends the closing IBSCBS tag for the element that CTeImpIBSCBSCommand opens; its data string
 * is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIBSCBSFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {

        public CTeImpIBSCBSFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</IBSCBS>");
        }
    }
}
