/*
 * Writes a single BaseForm element from field 1 of Data through AddTag. It adds no wrapper tags.
 * Errors are reported under DadosAdicBaseForm with "<BaseForm>".
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.Text;

    public class NFeDadosAdicBaseFormCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based position of the value in the split Data.
        /// </summary>
        private static readonly int BaseForm = 1;

        public NFeDadosAdicBaseFormCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            // No reader is used; Data is split as a whole.
            var lineData = Data.Split(Separator);

            try
            {
                // The only output step; if field 1 is missing, nothing is appended.
                AddTag("BaseForm", lineData[BaseForm], sb, DadosAdicBaseForm, "<BaseForm>");

            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      DadosAdicBaseForm,
                                                      "<BaseForm>",
                                                      "",
                                                      "Faltou campos necessários",
                                                      ioore.Message));
            }
            catch (Exception ex)
            {
                // Any other exception is logged as "Erro não identificado", and Execute returns
                // normally.
                Engine.CreateError(new TransformError(NumberLine,
                                                      DadosAdicBaseForm,
                                                      "<BaseForm>",
                                                      "",
                                                      "Erro não identificado",
                                                      ex.Message));
            }

        }
    }
}
