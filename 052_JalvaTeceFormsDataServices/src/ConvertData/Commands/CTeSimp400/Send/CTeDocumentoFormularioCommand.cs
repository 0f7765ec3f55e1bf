/*
 * Writes the formulario tag from the second field of a separator-split record. A missing field or
 * any other failure is reported to the engine as a TransformError instead of being thrown, so
 * conversion continues with the next command.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDocumentoFormularioCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeDocumentoFormularioCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Only index 1 is read, so a record with fewer than two fields goes to the
                // IndexOutOfRangeException handler. No group tag is opened or closed here; the tag
                // lands inside whatever documento group the header command opened.
                AddTag("formulario", campos[1], sb, DocumentoFormulario, "<documento>");
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DocumentoFormulario, "<documento>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DocumentoFormulario, "<documento>", "", "Erro não identificado", e.Message));
            }

        }
    }
}
