/*
 * Writes the formulario tag inside a documento. Field 1 of the split line is the value, and
 * DocumentoFormulario with "<documento>" is the context for AddTag and for errors. A line without
 * field 1 is reported through Engine.CreateError with NumberLine instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDocumentoFormularioCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSDocumentoFormularioCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var field = Data.Split(Separator);

            try
            {
                // The index is written inline; field 0 is not used.
                AddTag("formulario", field[1], sb, DocumentoFormulario, "<documento>");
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
    }
}
