/*
 * Opens the abort element by appending its start tag to the shared StringBuilder, without reading
 * its record data. Child commands such as the chave command write inside it until the footer
 * closes it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Abort
{
    public class CTeAbortHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeAbortHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<abort>");
        }
    }
}
