/*
 * Writes a BaseForm element from field 1 of the record through AddTag. A record without field 1
 * appends nothing and logs missing fields against DadosAdicBaseForm.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicBaseFormCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int BaseForm = 1;

        public CTeDadosAdicBaseFormCommand(string data) : base(data)
        {
        }


        public void Execute(StringBuilder sb)
        {
            var dadosarray = Data.Split(Separator);
            try
            {
                // AddTag gets the DadosAdicBaseForm constant and the BaseForm tag, the same pair
                // used in the error reports below. A missing index throws here, before anything is
                // written.
                AddTag("BaseForm", dadosarray[BaseForm], sb, DadosAdicBaseForm, "<BaseForm>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicBaseForm, "<BaseForm>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicBaseForm, "<BaseForm>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
