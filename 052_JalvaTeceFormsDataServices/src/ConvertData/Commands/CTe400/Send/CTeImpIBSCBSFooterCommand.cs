/*
 * Appends the closing IBSCBS tag, matching the element opened by CTeImpIBSCBSCommand. It ignores
 * Data.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIBSCBSFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpIBSCBSFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb) => sb.Append($"</IBSCBS>");
    }
}
