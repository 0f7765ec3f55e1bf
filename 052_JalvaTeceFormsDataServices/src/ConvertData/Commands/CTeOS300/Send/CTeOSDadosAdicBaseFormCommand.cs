/*
 * Writes the BaseForm tag from field 1 of the record via AddTag under the DadosAdicBaseForm code,
 * and reports a missing field or any other failure to the engine instead of throwing.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicBaseFormCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the BaseForm value; a record split into a single field makes line[BaseForm]
        /// throw IndexOutOfRangeException.
        /// </summary>
        static readonly int BaseForm = 1;

        public CTeOSDadosAdicBaseFormCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = this.Data.Split(Separator);

            try
            {
                AddTag("BaseForm", line[BaseForm], sb, DadosAdicBaseForm, "<BaseForm>");
            }
            catch (IndexOutOfRangeException ioex)
            {
                // Reported with NumberLine and the <BaseForm> tag name; execution then returns
                // with no output from this record.
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicBaseForm, "<BaseForm>", "", "Faltou campos necessários", ioex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicBaseForm, "<BaseForm>", "", "Erro não identificado", ex.Message));
            }
        }
}
}
