/*
 * Appends the opening abort tag to the shared StringBuilder, and later appends land inside the
 * element until the footer closes it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Abort
{
    public class CTeAbortHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeAbortHeaderCommand(string data) : base(data)
        {}

        /// <summary>
        /// Ignores the constructor's data; output is always the same.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            sb.Append("<abort>");
        }
    }
}
