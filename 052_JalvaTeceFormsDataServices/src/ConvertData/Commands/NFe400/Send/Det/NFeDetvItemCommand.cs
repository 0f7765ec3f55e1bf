/*
 * Emits an optional vItem element from field 1 of the split input line. The helper receives the
 * whole array and the index rather than the value, so AddOptionalTag decides how a short line is
 * handled.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det
{
    public class NFeDetvItemCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vItem = 1;

        public NFeDetvItemCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(AbstractTransformToXml.Separator);
            AddOptionalTag("vItem", c, vItem, sb);
        }
    }
}
