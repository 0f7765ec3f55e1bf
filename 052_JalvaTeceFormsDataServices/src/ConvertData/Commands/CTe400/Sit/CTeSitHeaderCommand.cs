/*
 * Starts a status-query document. It sets the engine's numeric Version from field 1 of the line,
 * then writes the XML declaration, the opening <consulta> tag and a versao tag holding the raw
 * field text.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Sit
{
    public class CTeSitHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int _Version = 1;

        public CTeSitHeaderCommand(string data) 
            : base(data) {}

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);

            // There is no try block here, so a missing field 1 throws out of Execute instead of
            // being recorded on the engine.
            string strRaw = campos[_Version];
            var sbRaw = new StringBuilder();
            foreach (var c in strRaw.ToCharArray())
            {
                // Keeps only the digits, so "4.00" becomes "400" and Engine.Version is 400. A
                // field with no digits leaves an empty string, and Convert.ToInt32 throws
                // FormatException on it.
                if (Char.IsDigit(c))
                    sbRaw.Append(c);
            }

            Engine.Version = Convert.ToInt32(sbRaw.ToString());

			sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><consulta>");

            // The versao tag gets the original field text, dots included, not the digits-only
            // number.
            sb.Append("<versao>").Append(campos[_Version]).Append("</versao>");
        }
        #endregion
    }
}
