/*
 * Appends the ListagemItens end tag, closing the item list. The line data is unused, and the list
 * header command must have opened the element on the same builder beforehand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiRequestItemListFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeRecopiRequestItemListFooterCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("</ListagemItens>");
        }
    }
}
