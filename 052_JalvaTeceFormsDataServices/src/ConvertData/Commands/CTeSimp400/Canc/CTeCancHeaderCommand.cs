/*
 * Writes the XML declaration and the cancCTe root start tag. The tag carries a versao attribute
 * taken from field 1 of the record. The same value, with its dots removed, is parsed into
 * Engine.Version for later commands. When automatic fields are enabled and field 1 is empty,
 * Parans.AutomaticVersion is used in place of the field. In that case a "Campo versao obrigatório"
 * error is still recorded.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Canc
{
    public class CTeCancHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the version field; field 0 is not read.
        /// </summary>
        private static readonly int _version = 1;

        public CTeCancHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(Separator);
            string version;

            // Falls back to the configured version only when both conditions hold. With automatic
            // fields off, an empty field 1 gives an empty string here.
            if ((Engine.Parans.InsertAutomaticFields) && (string.IsNullOrEmpty(c[_version])))
            {
                version = Engine.Parans.AutomaticVersion;

                // Dots are removed so the text can be parsed as an integer, e.g. "4.00" becomes
                // "400".
                version = version.Replace(".", "");
            }
            else
            {
                version = c[_version].Replace(".", "");
            }

            try
            {
                // An empty or non-numeric string such as "4.0a" throws FormatException before
                // anything is appended. The exception lands in the generic catch.
                Engine.Version = Convert.ToInt32(version);

                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><cancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"");

                // The attribute keeps the dotted form, e.g. versao="4.00", while Engine.Version
                // holds 400.
                if ((Engine.Parans.InsertAutomaticFields) && (string.IsNullOrEmpty(c[_version])))
                {
                    sb.Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    sb.Append(c[_version]).Append("\">");
                }

                // This check reads the raw field, so it fires even when the automatic version
                // filled the attribute.
                if (string.IsNullOrEmpty(c[_version]))
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanc, "<cancCTe>", "", "Campo versao obrigatório", ""));
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanc, "<cancCTe>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanc, "<cancCTe>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
