/*
 * Emits the BaseForm element from field 1 of the line via AddTag, labelled DadosAdicBaseForm. When
 * field 1 is absent, nothing is written and a 'missing fields' error is recorded against the
 * current line number. Any other exception from AddTag is recorded as an unidentified error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicBaseFormCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the base form value in the split line.
        /// </summary>
        static readonly int BaseForm = 1;

        public CTeOSDadosAdicBaseFormCommand(string data) : base(data)
        {
            
        }

        public void Execute(StringBuilder sb)
        {
            var str = Data.Split(Separator);
            try
            {
                AddTag("BaseForm", str[BaseForm], sb, DadosAdicBaseForm, "<BaseForm>");
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicBaseForm, "<BaseForm>", "", "Faltou campos necessários", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicBaseForm, "<BaseForm>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
