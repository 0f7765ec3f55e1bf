/*
 * Starts the query document: it writes the XML declaration, opens <consulta> and writes field 1
 * unchanged as <versao>. A digits-only integer copy of that field is stored in Engine.Version for
 * later commands.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Sit
{
    public class SitHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int _Version = 1;
        public SitHeaderCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            string[] data = this.Data.Split(Separator);

            string strVersion = data[_Version];

            StringBuilder sbAux = new StringBuilder();
            // Every non-digit is dropped. For example, "4.00" becomes "400", which is stored as
            // 400. A field with no digits leaves an empty string, and Convert.ToInt32 then throws
            // FormatException, which nothing here catches.
            foreach (char c in strVersion.ToCharArray())
            {
                if (Char.IsDigit(c))
                    sbAux.Append(c);
            }

            Engine.Version = Convert.ToInt32(sbAux.ToString());

            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><consulta>");
            sb.Append("<versao>").Append(data[_Version]).Append("</versao>");
        }
    }
}
