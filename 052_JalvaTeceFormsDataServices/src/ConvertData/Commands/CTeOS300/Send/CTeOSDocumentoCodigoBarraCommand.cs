/*
 * Writes a codigobarra element with three children, campo, codigo and tipo, taken from fields 1 to
 * 3 of a record split on Separator. Execute appends the opening and closing tags itself, outside
 * AddTag. The finally block makes the closing tag unconditional, so an error reported through
 * Engine.CreateError still leaves a balanced element.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDocumentoCodigoBarraCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split record. The highest, 3, means a complete record needs at
        /// least four items.
        /// </summary>
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;


        public CTeOSDocumentoCodigoBarraCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                // The opening tag is written before any field is read; the finally closes it, so a
                // short record leaves it closed.
                sb.Append("<codigobarra>");
                AddTag("campo", campos[nField], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("codigo", campos[nValue], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("tipo", campos[nType], sb, DocumentoCodigoBarra, "<codigobarra>");
            }
            catch (IndexOutOfRangeException err)
            {
                // With only three items, campo and codigo are already in sb when campos[3] throws,
                // so the element holds two children when the finally closes it.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    DocumentoCodigoBarra,
                    "<codigobarra>",
                    "",
                    $"Faltou campos necessários",
                    err.Message
                ));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoCodigoBarra, "<codigobarra>", "",
                    "Erro não identificado", err.Message));
            }
            finally
            {
                sb.Append("</codigobarra>");
            }
        }
    }
}
