/*
 * Starts a distDFeInt document. It appends the XML declaration and the distDFeInt root with a
 * versao attribute, and stores the version with its dots removed in Engine.Version for later
 * commands. Field 1 supplies the version. Engine.Parans.AutomaticVersion replaces it when
 * automatic fields are enabled and the field is empty. A too-short line, a non-numeric version or
 * another exception is reported through Engine.CreateError under NotaDFeHeader rather than thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.DFe
{
    public class CTeDFeHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based index of the version field.
        /// </summary>
        private static readonly int _Version = 1;

        public CTeDFeHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // Field 1 holds the version. This read is outside the try, so a line with no separator
            // is recorded as missing fields before it.
            string[] dataSplitted = Data.Split(Separator);
            if (dataSplitted.Length <= _Version)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "", "Faltou campos necessários", ""));
                return;
            }

            string version = dataSplitted[_Version];
            // Example: with InsertAutomaticFields on, an empty field and AutomaticVersion "4.00",
            // version becomes "400".
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(dataSplitted[_Version]))
            {
                version = Engine.Parans.AutomaticVersion;
                version = version.Replace(".", "");
            }
            else
            {
                version = dataSplitted[_Version].Replace(".", "");
            }

            try
            {
                // The conversion runs before any Append, so a version such as "x.1" throws
                // FormatException and leaves sb untouched.
                Engine.Version = Convert.ToInt32(version);
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><distDFeInt xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"");

                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(dataSplitted[_Version]))
                {
                    sb.Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    // The attribute keeps the dotted text from the line; only Engine.Version holds
                    // the dot-free number.
                    sb.Append(dataSplitted[_Version]).Append("\">");

                    // This error is checked only in the non-automatic branch, after the root tag
                    // has already been appended.
                    if (string.IsNullOrEmpty(dataSplitted[_Version]))
                    {
                        Engine.CreateError(new TransformError(
                            NumberLine,
                            NotaDFeHeader,
                            "<distDFeInt>",
                            "",
                            "Campo  versão obrigatório.",
                            ""));
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Repeats the length check's message, so both paths produce the same error text.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaDFeHeader,
                    "<distDFeInt>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaDFeHeader,
                    "<distDFeInt>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
