/*
 * Appends only the </infNFe> end tag and ignores the line data; CTeDetInfNFeHeaderCommand writes
 * the matching <infNFe> opening tag and its chNFe, PIN and dPrev fields without closing it.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    class CTeDetInfNFeFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeDetInfNFeFooterCommand(string data) : base(data)
        {
            
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("</infNFe>");
        }
    }
}
