/*
 * Appends only the </infDocAnt> end tag and ignores the line data given to the constructor; the
 * infDocAnt header command writes the matching opening tag without closing it.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfDocAntNFeFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {            
        public CTeDetInfDocAntNFeFooterCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("</infDocAnt>");
        }
    }
}
