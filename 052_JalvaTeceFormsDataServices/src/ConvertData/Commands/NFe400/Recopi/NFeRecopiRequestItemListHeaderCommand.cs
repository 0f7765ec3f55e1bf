/*
 * Appends the ListagemItens start tag that groups the ItemPapel elements. It reads no fields and
 * relies on the item list footer command to close the element afterwards.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiRequestItemListHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeRecopiRequestItemListHeaderCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<ListagemItens>");
        }
    }
}
