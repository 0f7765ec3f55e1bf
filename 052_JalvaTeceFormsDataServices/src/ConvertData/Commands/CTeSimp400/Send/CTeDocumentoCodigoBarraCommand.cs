using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Writes one barcode record as a codigobarra group. The opening tag is appended before any
    /// field is read, so a short record still leaves an opened group that is then closed in the
    /// finally block.
    /// </summary>
    public class CTeDocumentoCodigoBarraCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeDocumentoCodigoBarraCommand(string data)
            : base(data) { }

        /// <summary>
        /// Field 0 is the record identifier and is never written, so the data fields start at index
        /// 1.
        /// </summary>
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;

        public void Execute(StringBuilder sb)
        {
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                sb.Append("<codigobarra>");
                AddTag("campo", campos[nField], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("codigo", campos[nValue], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("tipo", campos[nType], sb, DocumentoCodigoBarra, "<codigobarra>");
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</codigobarra>");
            }
        }
    }
}
