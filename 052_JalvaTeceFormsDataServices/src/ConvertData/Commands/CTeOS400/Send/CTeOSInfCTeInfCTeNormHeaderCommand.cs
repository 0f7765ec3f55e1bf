/*
 * Writes only the opening infCTeNorm tag, with no attributes and no field taken from Data.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    /// <summary>
    /// Opens infCTeNorm; infServico is opened by its own record (15100).
    /// </summary>
    public class CTeOSInfCTeInfCTeNormHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// The data string goes to the base constructor; Execute never reads it.
        /// </summary>
        public CTeOSInfCTeInfCTeNormHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infCTeNorm>");
        }
    }
}
