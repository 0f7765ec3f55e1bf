/*
 * Writes the enderEmit address group from a separated record. Street, number, district,
 * municipality code and name, state and postal code are required; the complement, country code,
 * country name and phone are optional. The start tag is appended before splitting and the end tag
 * in finally, so the group is always closed. Errors are recorded through Engine.CreateError under
 * NotaEmitEndereco instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    #region  enderEmit
    public class NFeEmitEnderEmitCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeEmitEnderEmitCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        /// <summary>
        /// These are positions 1 to 11 of the split record; position 0 is not read.
        /// </summary>
        static readonly int xLgr = 1;
        static readonly int nro = 2;
        static readonly int xCpl = 3;
        static readonly int xBairro = 4;
        static readonly int cMun = 5;
        static readonly int xMun = 6;
        static readonly int UF = 7;
        static readonly int CEP = 8;
        static readonly int cPais = 9;
        static readonly int xPais = 10;
        static readonly int fone = 11;
                
        #endregion
        
        #region  fields, constructor arguments > 1
        #endregion
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            // Início do comando <enderEmit>
            sb.Append("<enderEmit>");

            string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
            
            try
            {
                
                AddTag("xLgr", dataParameters[xLgr], sb, NotaEmitEndereco, "<enderEmit>");
                AddTag("nro", dataParameters[nro], sb, NotaEmitEndereco, "<enderEmit>");
                // This optional tag takes the element value, so the record must still reach
                // position 3, or the indexing here throws before AddOptionalTag runs.
                AddOptionalTag("xCpl", dataParameters[xCpl], sb);
                AddTag("xBairro", dataParameters[xBairro], sb, NotaEmitEndereco, "<enderEmit>");
                AddTag("cMun", dataParameters[cMun], sb, NotaEmitEndereco, "<enderEmit>"); 
                AddTag("xMun", dataParameters[xMun], sb, NotaEmitEndereco, "<enderEmit>");
                AddTag("UF", dataParameters[UF], sb, NotaEmitEndereco, "<enderEmit>");
                AddTag("CEP", dataParameters[CEP], sb, NotaEmitEndereco, "<enderEmit>");
                // The last three optional tags take the array and position instead. A record that
                // ends after CEP, nine parts in all, therefore writes every required tag without
                // an index error at these calls.
                AddOptionalTag("cPais", dataParameters, cPais, sb);
                AddOptionalTag("xPais", dataParameters, xPais, sb);
                AddOptionalTag("fone", dataParameters, fone, sb);

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaEmitEndereco, "<enderEmit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaEmitEndereco, "<enderEmit>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</enderEmit>");
            }
        }
        
    }
    
    #endregion
    
}
