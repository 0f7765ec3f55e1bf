/*
 * Writes the opening imp and ICMS tags, one directly inside the other, without reading Data. The
 * matching ICMS close is written by CTeImpICMSFooterCommand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpHeaderCommand(string data) : base(data) { }
        /// <summary>
        /// Data is not used here; the output is the same for every record.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            sb.Append($"<imp>");
            sb.Append($"<ICMS>");
        }
    }
}
