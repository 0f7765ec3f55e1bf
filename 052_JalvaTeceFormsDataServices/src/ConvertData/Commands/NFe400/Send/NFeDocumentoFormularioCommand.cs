/*
 * Writes a single required formulario tag from position 1 of a separated record, inside an already
 * open documento element. Failures are reported through Engine.CreateError under the
 * DocumentoFormulario context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDocumentoFormularioCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDocumentoFormularioCommand(string data) : base(data)
        {
        }
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
            
            try
            {
                // The position is a literal here, not a named field. A record with a single part
                // raises IndexOutOfRangeException, and no tag is written.
                AddTag("formulario", dataParameters[1], sb, DocumentoFormulario, "<documento>");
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
