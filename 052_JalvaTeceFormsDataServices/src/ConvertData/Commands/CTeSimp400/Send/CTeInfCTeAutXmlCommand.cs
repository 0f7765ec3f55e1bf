/*
 * Writes one autXML element from the first line of Data. Field 1 is written as CNPJ when it is
 * longer than 11 characters and as CPF otherwise. The open and close tags bracket the try block,
 * so the element is balanced even when the field is missing.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o comando do grupo autXML
    /// </summary>
    public class CTeInfCTeAutXmlCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeInfCTeAutXmlCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Index 1 of the split first line, holding the document number.
        /// </summary>
        private static readonly int cnpj_cpf = 1;

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Only the first line of Data is read, and any further lines are ignored.
            using (StringReader SR = new StringReader(this.Data))
            {
                // Appended outside the try, and paired with the finally below.
                sb.Append("<autXML>");
                // Split keeps empty entries, so a blank number still occupies index 1.
                string[] values = SR.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // A 14-digit value gives CNPJ and an 11-digit one gives CPF. An empty field
                    // has length 0, so it takes the CPF branch.
                    if (values[cnpj_cpf].Length > 11)
                    {
                        AddTag("CNPJ", values[cnpj_cpf], sb, ConhecimentoAutXML, "<autXML>");
                    }
                    else
                    {
                        AddTag("CPF", values[cnpj_cpf], sb, ConhecimentoAutXML, "<autXML>");
                    }
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line without index 1 is reported as "Falta Campos" with the autXML group
                    // code.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAutXML, "<autXML>", string.Empty, "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    // Other failures are logged generically and not rethrown.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAutXML, "<autXML>", string.Empty, "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Runs after either catch, so "</autXML>" always follows the "<autXML>"
                    // written above.
                    sb.Append("</autXML>");
                }
            }
        }
    }
}
