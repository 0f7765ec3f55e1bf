using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Closes gIBSCBS; it must follow every nested group command, because nothing here checks that
    /// the group was opened.
    /// </summary>
    public class CTeImpGIBSCBSFooterCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeImpGIBSCBSFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</gIBSCBS>");
        }
    }
}
