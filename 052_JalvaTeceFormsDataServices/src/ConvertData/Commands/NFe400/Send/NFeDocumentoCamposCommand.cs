/*
 * Writes one free-form field inside a document. The tag name is taken from position 1 of the
 * record and its value from position 2, and both are passed to AddTag under the DocumentoDados
 * context. No wrapper element is opened or closed here.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDocumentoCamposCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDocumentoCamposCommand(string data) : base(data)
        {
        }
        #endregion
        
        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        
        static readonly int nType = 1;
        static readonly int nValue = 2;
        
        #endregion
        
        #region  fields, constructor arguments > 1
        
        #endregion
        
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
            
            try
            {
                // Example: a record whose positions 1 and 2 are nome and valor yields a tag named
                // nome carrying valor. A record with fewer than three parts lands in the first
                // catch.
                AddTag(dataParameters[nType], dataParameters[nValue], sb, DocumentoDados, "<campo>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
