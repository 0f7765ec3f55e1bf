/*
 * Appends the closing imp tag and reads no data. Since it only closes whatever imp element is
 * open, it must run after every element meant for imp has been appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</imp>");
        }
    }
}
