/*
 * Closes the det item element opened by NFeDetHeaderCommand. When Data is null or empty, it first
 * replaces Data with NotaDetFooter followed by Separator, and then appends the fixed closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int infAdProd = 1;
        public NFeDetFooterCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            if (string.IsNullOrEmpty(Data))
            {
                Data = NotaDetFooter + Separator;
            }

            sb.Append("</det>");
        }
    }
}
