/*
 * Writes the formulario tag inside documento from column 1 of the record, using a literal index
 * rather than a named field. A record without a second field is recorded as a missing-field error
 * under documento and no tag is written. Any other failure is recorded as unidentified.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDocumentoFormularioCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDocumentoFormularioCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);
            try
            {
                // For example, "X;FORM1" writes formulario with the value FORM1.
                AddTag("formulario", campos[1], sb, DocumentoFormulario, "<documento>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoFormulario, "<documento>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoFormulario, "<documento>", "", "Erro não identificado", e.Message));
            }
        }
        #endregion
    }
}
