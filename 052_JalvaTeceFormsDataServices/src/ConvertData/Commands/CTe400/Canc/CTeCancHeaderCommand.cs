/*
 * Starts a cancCTe document. It appends the XML declaration and the cancCTe root with its versao
 * attribute, and stores a numeric form of the version in Engine.Version for the commands that
 * follow. The version comes from field 1, or from Engine.Parans.AutomaticVersion when automatic
 * fields are enabled and the field is empty. CTeCancFooterCommand closes the root this command
 * opens.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc
{
    public class CTeCancHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based index of the version field.
        /// </summary>
        private static readonly int _version = 1;

        public CTeCancHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dataSplitted = Data.Split(Separator);

            // This read is outside the try, so a line without field 1 is recorded as missing
            // fields before it.
            if (dataSplitted.Length <= _version)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanc, "<cancCTe>", "", "Faltou campos necessários", ""));
                return;
            }
            // The numeric form drops every dot. For example, "4.00" becomes "400", so
            // Engine.Version is 400 while the attribute keeps "4.00".
            string version = dataSplitted[_version];
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(dataSplitted[_version]))
            {
                version = Engine.Parans.AutomaticVersion;
                version = version.Replace(".", "");
            }
            else
            {
                version = dataSplitted[_version].Replace(".", "");
            }

            try
            {
                // Engine.Version is set before anything is appended. A version that is not all
                // digits once the dots are removed, such as "4.0a", makes Convert.ToInt32 throw
                // FormatException. The general catch then reports it, and no declaration or root
                // tag is written.
                Engine.Version = Convert.ToInt32(version);
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><cancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"");

                // The attribute is written from the dotted source value, not from the numeric
                // form, so the XML keeps the original spelling of the version.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(dataSplitted[_version]))
                {
                    sb.Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    sb.Append(dataSplitted[_version]).Append("\">");
                }

                if (!Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(dataSplitted[_version]))
                {
                    Engine.CreateError(new TransformError(
                        NumberLine,
                        ConhecimentoCanc,
                        "<cancCTe>",
                        "",
                        "Campo versao obrigatório",
                        ""));
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Reports a too-short line in the same way as the length check above. The message
                // text is identical in both places, so the log reads the same either way.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCanc,
                    "<cancCTe>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCanc,
                    "<cancCTe>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
