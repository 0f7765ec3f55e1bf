/*
 * Starts the emit group: it appends the emit start tag and writes the issuer's tax id, name and
 * optional trade name from positions 1 to 3. The group is left open, and NFeEmitFooterCommand
 * appends the end tag. Commands that write the rest of the issuer data must run in between.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeEmitHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeEmitHeaderCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        
        static readonly int cnpjCpf = 1;
        static readonly int xNome = 2;
        static readonly int xFant = 3;
        
        #endregion
        #endregion

        public void Execute(StringBuilder sb)
        {
    
            // The start tag is appended outside the try and is not closed by this command.
            sb.Append("<emit>");

            string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);

            // The tax id tag is chosen by length: a 14-character value gives CNPJ, an 11-character
            // one gives CPF, and any value longer than 11 characters counts as CNPJ.
            try
            {               
                
                // Grupo de Informações do Emitente da NF-e
                // <emit :B01>
                AddTag(dataParameters[cnpjCpf].Length > 11 ? "CNPJ" : "CPF", dataParameters[cnpjCpf], sb, NotaEmit, "<emit>");
                // :B02
                AddTag("xNome", dataParameters[xNome], sb, NotaEmit, "<emit>");                
                // :B03
                AddOptionalTag("xFant", dataParameters[xFant], sb);
                
            }
            catch (IndexOutOfRangeException e)
            {
                // xFant is indexed directly, so a record with fewer than four parts ends up here,
                // with the emit start tag already written.
                Engine.CreateError(new TransformError(NumberLine, NotaEmit, "<emit>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaEmit, "<emit>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
