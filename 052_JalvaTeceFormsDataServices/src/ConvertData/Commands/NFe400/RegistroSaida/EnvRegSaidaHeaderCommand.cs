/*
 * Splits the input line and takes field 1 as the layout version. It stores the digits of that
 * field as an integer in Engine.Version, then starts the document with an XML declaration and an
 * opening envRegSaida tag whose versao attribute is field 1 exactly as written.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    public class EnvRegSaidaHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int _Version = 1;
        public EnvRegSaidaHeaderCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(AbstractTransformToXml.Separator);
            var versao = c[_Version];
            var output = new StringBuilder();
            // Only digits are kept, so a version of "1.00" becomes 100. A field with no digits
            // leaves an empty string, which Convert.ToInt32 rejects with a FormatException.
            foreach (char character in versao.ToCharArray())
            {
                if (Char.IsDigit(character))
                   output.Append(character);
            }
            Engine.Version = Convert.ToInt32(output.ToString());
       
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                      "<envRegSaida versao=\"" + c[_Version] + "\">");
        }
    }
}
