/*
 * Opens an inutCTe document. It reads the version from field 1 of the split line, stores it as an
 * integer on Engine.Version, then writes the XML declaration and the opening inutCTe element with
 * its namespace and a versao attribute. When InsertAutomaticFields is on and the field is empty,
 * the configured AutomaticVersion is used instead. The element is left open, so a matching footer
 * command must run later. Problems are reported through Engine.CreateError rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Inut
{
    public class CTeInutHeaderCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Dados de identificação - Exclusivo desse arquivo
        private static readonly int _version = 1;

        public CTeInutHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] tdtes = Data.Split(Separator);

            // Reading index 1 here is outside the try, so a line without it is logged as a line
            // error before the read.
            if (tdtes.Length <= _version)
            {
                Engine.CreateError(new TransformError(NumberLine,
                    AbstractTransformToXmlCTe400.ConhecimentoInut,
                    "<inutCTe>", "", "Faltou campos necessários", ""));
                // Returning here means no header is written at all for this line.
                return;
            }
            string version = tdtes[_version];

            // Chooses the version source. Dots are removed only for the integer copy: field "4.00"
            // becomes "400" and Engine.Version becomes 400, while the versao attribute below keeps
            // "4.00".
            if (Engine.Parans.InsertAutomaticFields &&
                string.IsNullOrEmpty(tdtes[_version]))
            {
                version = Engine.Parans.AutomaticVersion;
                version = version.Replace(".", "");
            }
            else
            {
                version = tdtes[_version].Replace(".", "");
            }


            try
            {
                // The conversion runs before anything is appended, so a version that is not a
                // valid integer leaves sb untouched and only an error is logged.
                Engine.Version = Convert.ToInt32(version);
                sb.Append(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?><inutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"");

                // Repeats the test above so the attribute uses the unstripped text from the same
                // source that set the integer.
                if (Engine.Parans.InsertAutomaticFields &&
                    string.IsNullOrEmpty(tdtes[_version]))
                {
                    sb.Append(Engine.Parans.AutomaticVersion)
                        .Append("\">");
                }
                else
                {
                    sb.Append(tdtes[_version]).Append("\">");
                }

                // An empty version is logged as an error unless the automatic version
                // was filled in.
                if (!Engine.Parans.InsertAutomaticFields &&
                    string.IsNullOrEmpty(tdtes[_version]))
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoInut,
                        "<inutCTe>", "", "Campo versao obrigatório", ""));
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                    AbstractTransformToXmlCTe400.ConhecimentoInut,
                    "<inutCTe>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                    AbstractTransformToXmlCTe400.ConhecimentoCanc,
                    "<inutCTe>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
