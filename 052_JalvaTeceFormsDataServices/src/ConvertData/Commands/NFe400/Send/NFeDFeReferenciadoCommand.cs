/*
 * Writes one DFeReferenciado group from a separated record: a required chaveAcesso tag from
 * position 1 and an optional nItem tag from position 2. The end tag is appended in finally, so the
 * group is closed even when a missing field or another exception has been caught. Those errors are
 * reported through Engine.CreateError under the NotaDFeReferenciado context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    #region  documentos fiscais referenciados

    public class NFeDFeReferenciadoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDFeReferenciadoCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        
        /// <summary>
        /// These are positions within the split record; position 0 is not read by this command.
        /// </summary>
        static readonly int chaveAcesso = 1;
        static readonly int nItem = 2;
        
              
        #endregion
        
        #region  fields, constructor arguments > 1
        
        #endregion
        
        #endregion

        public void Execute(StringBuilder sb)
        {
            string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
            sb.Append("<DFeReferenciado>");
            try
            {
                

                AddTag("chaveAcesso", dataParameters[chaveAcesso], sb, NotaDFeReferenciado, "<DFeReferenciado>");
                // The array and index are passed instead of the element, so a record that ends
                // after the access key raises no IndexOutOfRangeException at this call.
                AddOptionalTag("nItem", dataParameters, nItem, sb);
                


            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeReferenciado, "<DFeReferenciado>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeReferenciado, "<DFeReferenciado>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</DFeReferenciado>");
            }
        }
    }
    #endregion

}
