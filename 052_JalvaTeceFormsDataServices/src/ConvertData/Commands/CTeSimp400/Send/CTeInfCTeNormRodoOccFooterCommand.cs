/*
 * Closes the <occ> element that CTeInfCTeNormRodoOccHeaderCommand opens by appending a fixed
 * </occ>. Data is never read, so this must be called after every command that writes children of
 * <occ>.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormRodoOccFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeInfCTeNormRodoOccFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</occ>");
        }
    }
}
