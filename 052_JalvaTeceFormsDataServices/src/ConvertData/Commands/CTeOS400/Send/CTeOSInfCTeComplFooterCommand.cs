/*
 * Closes the compl element that the compl header command leaves open; the line's fields are not
 * read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSInfCTeComplFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeComplFooterCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            sb.Append("</compl>");
        }
    }
}
