/*
 * Builds a codigobarra element from one line: fields 1, 2 and 3 become the child tags campo,
 * codigo and tipo, in that order. Each AddTag call gets DocumentoCodigoBarra and "<codigobarra>"
 * as context. Errors go to Engine.CreateError with NumberLine, and the element is closed whatever
 * happens.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDocumentoCodigoBarraCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Indexes 1 to 3 of the split line; a line needs at least four fields for all three
        /// children.
        /// </summary>
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;

        public CTeOSDocumentoCodigoBarraCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var field = Data.Split(Separator);

            try
            {
                // The opening tag is written before any field is read; the closing one is written
                // in the finally, so a short line still leaves a closed codigobarra.
                sb.Append("<codigobarra>");
                // The children are written one by one, so a failure keeps what came before it: a
                // line with indices 0 to 2 writes campo and codigo, then field[3] throws and tipo
                // is left out.
                AddTag("campo", field[nField], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("codigo", field[nValue], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("tipo", field[nType], sb, DocumentoCodigoBarra, "<codigobarra>");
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
                sb.Append("</codigobarra>");
            }
        }
    }
}
