/*
 * Writes a rastro group for a product item: required nLote, qLote, dFab and dVal tags from
 * positions 1 to 4, and an optional cAgreg tag from position 5. The opening tag is appended before
 * the try and the closing tag in finally, so the group stays balanced even when a field is
 * missing. Errors are reported through Engine.CreateError with the NotaRastro context and do not
 * escape Execute.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    
    #region  DETProd
    
    public class NFeDetProdRastroCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDetProdRastroCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        
        /// <summary>
        /// The four required positions must all exist in the split record, or the indexing below
        /// throws.
        /// </summary>
        static readonly int nLote = 1;
        static readonly int qLote = 2;
        static readonly int dFab = 3; // csDATE || csDATETIME
        static readonly int dVal = 4; // csDATE
        
        #endregion
        
        #region  fields, constructor arguments > 1
        
        /// <summary>
        /// Position 5 is read only through the optional overload. A record with five parts
        /// (positions 0 to 4) therefore still produces every required tag.
        /// </summary>
        static readonly int cAgreg = 5;
        
        #endregion
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<rastro>");
                reader.ReadLine(); // row with pipe and filed name
                string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
                
                try
                {
                    
                    
                    AddTag("nLote", dataParameters[nLote], sb, NotaRastro, "<rastro>");
                    AddTag("qLote", dataParameters[qLote], sb, NotaRastro, "<rastro>");
                    AddTag("dFab", dataParameters[dFab], sb, NotaRastro, "<rastro>");
                    // Tags are appended in call order. If dVal is missing, the three earlier tags
                    // stay in sb, an error is recorded, and finally still closes the group.
                    AddTag("dVal", dataParameters[dVal], sb, NotaRastro, "<rastro>");
                    AddOptionalTag("cAgreg", dataParameters, cAgreg, sb);
                    
                    
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaRastro, "<rastro>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaRastro, "<rastro>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</rastro>");
                }
            }
        }
        
    }
    
    #endregion
    
    
}
