/*
 * Writes a BaseForm element from field 1 of the record through AddTag, with DadosAdicBaseForm as
 * the register.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicBaseFormCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int BaseForm = 1;

        public CTeDadosAdicBaseFormCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var _tagsData = Data.Split(Separator);

            try
            {
                // A record with a single field throws here. The catch logs "Faltou campos
                // necessários" and no element is written.
                AddTag("BaseForm", _tagsData[BaseForm], sb, AbstractTransformToXmlCTe400.DadosAdicBaseForm, "<BaseForm>");
            }
            catch (IndexOutOfRangeException iEx)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicBaseForm, "<BaseForm>", "", "Faltou campos necessários", iEx.Message));
            }
            catch (Exception ex)
            {
                // Other failures from AddTag are logged with a generic message instead of
                // propagating.
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicBaseForm, "<BaseForm>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
