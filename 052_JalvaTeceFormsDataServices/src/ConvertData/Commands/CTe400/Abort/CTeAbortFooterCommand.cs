/*
 * Appends the closing abort tag to a StringBuilder shared with other transform commands, so it
 * must run after the header's opening tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Abort
{
    public class CTeAbortFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeAbortFooterCommand(string data) : base(data)
        { }
        /// <summary>
        /// Ignores the constructor's data; output is always the same.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            sb.Append("</abort>");
        }
    }
}
