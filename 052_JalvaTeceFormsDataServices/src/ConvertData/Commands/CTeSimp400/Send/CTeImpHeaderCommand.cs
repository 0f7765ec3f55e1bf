/*
 * Opens the imp and ICMS elements in sb without reading its data. CTeImpICMSFooterCommand closes
 * ICMS, so ICMS group commands such as CTeImpIcmsICMS00Command have to run between the two.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int vTotTrib = 1;
        private static readonly int infAdFisco = 2;

        public CTeImpHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // Adiciona a tag <imp> e o inicializador das tags para <ICMS>
            sb.Append("<imp>");
            sb.Append("<ICMS>");
        }
    }

}
