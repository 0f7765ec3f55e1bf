/*
 * Writes the BaseForm element by passing field 1 of the record to AddTag with the
 * DadosAdicBaseForm error code. Indexing happens inside the try, so a record without field 1 is
 * reported to the engine with the current line number instead of escaping Execute, and the builder
 * is left untouched.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicBaseFormCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the base form value; index 0 of the split record is not read.
        /// </summary>
        private static readonly int BaseForm = 1;

        public CTeDadosAdicBaseFormCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dados = Data.Split(Separator);

            try
            {
                AddTag("BaseForm", dados[BaseForm], sb, AbstractTransformToXmlCTeSimp400.DadosAdicBaseForm, "<BaseForm>");
            }
            catch (IndexOutOfRangeException up)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicBaseForm, "<BaseForm>", "", "Faltou campos necessários", up.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicBaseForm, "<BaseForm>", "", "Erro não identificado", e.Message));
            }
        }

    }
}
