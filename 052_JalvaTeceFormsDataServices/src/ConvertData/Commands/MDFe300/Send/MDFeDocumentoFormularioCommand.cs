/*
 * Writes a single formulario element inside the current documento, using field 1 of the record
 * line as its content. Read failures are reported under the DocumentoFormulario section through
 * Engine.CreateError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeDocumentoFormularioCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeDocumentoFormularioCommand(string data)
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            string[] fields = Data.Split(Separator);
            try
            {
                // Field 1 is read by a literal index. A line with only field 0 throws before
                // AddTag runs, so nothing is appended and only the error record remains.
                AddTag("formulario", fields[1], sb, DocumentoFormulario, "<documento>");
            }
            catch (IndexOutOfRangeException exIndex)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoFormulario, "<documento>", "", "Faltou campos necessários", exIndex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoFormulario, "<documento>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
