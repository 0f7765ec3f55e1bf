/*
 * Writes the balsa value from field 1 of a separated text line into the transp section through
 * AddOptionalTag. No wrapping tag is written here, because other commands open and close transp. A
 * line with only field 0 makes the direct index read fail, and that failure is logged with the
 * line number instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    ///  NFE400_X01_DadosTranspBalsaCommand
    /// </summary>
    public class NFeTranspBalsaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int balsa = 1;

        public NFeTranspBalsaCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // A line without a separator gives a single-element array, so reading index 1 below
            // throws.
            string[] tags = Data.Split(Separator);
            try
            {
                // The index is applied here, so the field must exist even when its value is blank.
                // The optional handling applies only to the value.
                AddOptionalTag("balsa", tags[balsa], sb);
            }
            catch (System.IndexOutOfRangeException exc)
            {
                // Logged under NotaTranspBalsa with the transp context and not rethrown.
                Engine.CreateError(new TransformError(NumberLine, NotaTranspBalsa,
                                                                  "<transp>",
                                                                  string.Empty,
                                                                  "Faltou campos necessários",
                                                                  exc.Message));
            }
            catch (Exception e)
            {
                // Catches anything else, such as a failure inside AddOptionalTag.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTranspBalsa,
                                                      "<transp>",
                                                      string.Empty,
                                                      "Erro não identificado",
                                                      e.Message));
            }
        }
    }
}
