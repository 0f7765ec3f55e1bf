/*
 * Starts a distDFeInt request. It reads the version from field 1 of the line, stores it as an
 * integer in Engine.Version with dots removed, then writes the XML declaration and the opening
 * distDFeInt element, whose versao attribute keeps the dotted text. When InsertAutomaticFields is
 * set and the field is empty, Engine.Parans.AutomaticVersion is used in both places. Failures go
 * to Engine.CreateError with this line number. The footer command's </distDFeInt> closes the
 * element opened here.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.DFe
{
    public class CTeDFeHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the version in the split line; it is static and shared by every instance.
        /// </summary>
        private static readonly int _Version = 1;

        public CTeDFeHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var param = Data.Split(Separator);
            // A line without field 1 is recorded as missing fields before the read below.
            if (param.Length <= _Version)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "",
                    "Faltou campos necessários", ""));
                return;
            }

            var version = param[_Version];

            // Example: field "4.00" gives version "400"; with an empty field,
            // InsertAutomaticFields on and an automatic version of "4.00", the result is also
            // "400".
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(param[_Version]))
            {
                version = Engine.Parans.AutomaticVersion;
                version = version.Replace(".", "");
            }
            else
            {
                version = param[_Version].Replace(".", "");
            }

            try
            {
                // The conversion runs before anything is appended. A version that is not an
                // integer after dot removal, such as "4.0a", throws here, and the catch records
                // the error without writing any XML.
                Engine.Version = Convert.ToInt32(version);

                sb.Append(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?><distDFeInt xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"");
                // The attribute takes the dotted text, so "4.00" yields versao="4.00" while
                // Engine.Version holds 400.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(param[_Version]))
                {
                    sb.Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    sb.Append(param[_Version]).Append("\">");
                    if (string.IsNullOrEmpty(param[_Version]))
                        Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "",
                            "Campo  versão obrigatório.", ""));
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "",
                    "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "",
                    "Erro não identificado", ex.Message));
            }
        }
    }
}
