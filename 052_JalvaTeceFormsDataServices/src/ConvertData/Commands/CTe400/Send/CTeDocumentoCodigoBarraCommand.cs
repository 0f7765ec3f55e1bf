/*
 * Writes a codigobarra element with campo, codigo and tipo taken from columns 1, 2 and 3 of the
 * record. The close tag is in finally, so the element is closed whatever happens in the try. A
 * missing column or other failure is recorded under codigobarra, and the tags already written stay
 * inside the element.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDocumentoCodigoBarraCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        //colunas por ordem separadas por ";"
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;
        #endregion

        public CTeDocumentoCodigoBarraCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                // The opening tag is inside the try; on a missing column the error is logged and
                // codigobarra is still closed in the finally block.
                sb.Append("<codigobarra>");
                // Each value is required. With only "X;F;V", the campo and codigo tags are written
                // and the lookup of tipo at index 3 throws.
                AddTag("campo", campos[nField], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("codigo", campos[nValue], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("tipo", campos[nType], sb, DocumentoCodigoBarra, "<codigobarra>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                // Runs after either catch, so a failure never leaves codigobarra open.
                sb.Append("</codigobarra>");
            }
        }
        #endregion
    }
}
