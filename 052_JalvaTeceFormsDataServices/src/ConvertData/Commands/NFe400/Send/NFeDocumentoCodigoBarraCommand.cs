/*
 * Writes a codigobarra group holding three required tags, campo, codigo and tipo, from positions
 * 1, 2 and 3 of a separated record. The tag names differ from the field names, and the tags appear
 * in the order of the calls. Missing fields and other exceptions are reported through
 * Engine.CreateError under the DocumentoCodigoBarra context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    
    #region  Boleto
    
    public class NFeDocumentoCodigoBarraCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDocumentoCodigoBarraCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        
        /// <summary>
        /// These are positions in the split record; position 0 is not read here, so a complete
        /// record has at least four parts.
        /// </summary>
        static readonly int nField = 1;
        static readonly int nValue = 2;
        static readonly int nType = 3;
        
        #endregion
        
        #region  fields, constructor arguments > 1
        
        #endregion
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
            
            try
            {
                // Opening is inside the try and closing is written in the finally, so a short record
                // still leaves a closed <codigobarra> in sb.
                sb.Append("<codigobarra>");
                // A record with only three parts writes campo and codigo, then tipo throws and the
                // group is closed with just those two tags.
                AddTag("campo", dataParameters[nField], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("codigo", dataParameters[nValue], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("tipo", dataParameters[nType], sb, DocumentoCodigoBarra, "<codigobarra>");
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
    
    #endregion
    
    
}
