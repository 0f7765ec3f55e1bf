/*
 * Writes the vProdLiqTot value from field 1 of a separated text line into the total section. It
 * appends no wrapping tag, because the total header and footer commands open and close that
 * element. Field 0 is never read. Failures are logged with the line number instead of being
 * thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFeTotalCommand
    /// </summary>
    public class NFeTotalCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vProdLiqTot = 1;

        public NFeTotalCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // A line with a single field has no index 1, so the read below throws.
            string[] tags = Data.Split(Separator);
            try
            {
                // The index is applied here, before AddOptionalTag is called, so the field has to
                // be present even if its value is blank. A one-field line therefore ends in the
                // catch below.
                AddOptionalTag("vProdLiqTot", tags[vProdLiqTot], sb);
            }
            catch (System.IndexOutOfRangeException exc)
            {
                // Logged under the NotaTotal group and not rethrown, so the surrounding total
                // element is still written by the other commands.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotal,
                                                      "<total>",
                                                      string.Empty,
                                                      "Faltou campos necessários",
                                                      exc.Message));
            }
            catch (System.Exception e)
            {
                // Catches any other exception, including ones raised inside AddOptionalTag.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotal,
                                                      "<total>",
                                                      string.Empty,
                                                      "Erro não identificado",
                                                      e.Message));
            }
        }
    }
}
