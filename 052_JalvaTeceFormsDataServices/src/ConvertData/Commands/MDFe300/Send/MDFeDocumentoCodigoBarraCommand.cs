using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Writes one codigobarra element holding the campo, codigo and tipo children taken from fields
    /// 1 to 3 of the line.
    /// </summary>
    public class MDFeDocumentoCodigoBarraCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int nField = 1;
        static readonly int nValue = 2;
        static readonly int nType = 3;

        public MDFeDocumentoCodigoBarraCommand(string data) 
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            string[] fields = Data.Split(Separator);
            try
            {
                // The opening tag is written before the fields are read and closed in the finally
                // block. A line too short for field 3 therefore leaves a closed codigobarra that may
                // already hold some of its children.
                sb.Append("<codigobarra>");

                AddTag("campo", fields[nField], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("codigo", fields[nValue], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("tipo", fields[nType], sb, DocumentoCodigoBarra, "<codigobarra>");
            }
            catch (IndexOutOfRangeException exIndex)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Faltou campos necessários", exIndex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</codigobarra>");
            }
        }
    }
}
