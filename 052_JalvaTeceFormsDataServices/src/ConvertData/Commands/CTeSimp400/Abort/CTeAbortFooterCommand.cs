/*
 * Closes the abort element by appending its end tag to the shared StringBuilder. Its record data
 * is never read. It should run after the abort header and chave commands so that the output is
 * well formed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Abort
{
    public class CTeAbortFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeAbortFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</abort>");
        }
    }
}
