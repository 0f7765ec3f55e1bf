/*
 * Opens a det element carrying the item number given to the constructor; for example, 3 yields
 * <det nItem="3">. Data is not read here, and NFeDetFooterCommand appends the matching </det>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private int _itemNota ;
        public NFeDetHeaderCommand(string data, int itemNota) : base(data)
        {
            _itemNota = itemNota;
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<det nItem=\"")
                .Append(_itemNota).Append("\"").Append(">");

        }
    }
}
