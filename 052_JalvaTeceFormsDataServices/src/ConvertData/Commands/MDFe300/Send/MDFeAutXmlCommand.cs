/*
 * Writes one autXML element from the first line of the input, choosing a CNPJ or CPF child from
 * field 1 of that line split on Separator. A value longer than 11 characters, or a blank one, goes
 * to AddTagEmpty as CNPJ; any other value goes to AddTag as CPF. Missing fields and other
 * exceptions are recorded through Engine.CreateError rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag autXML
    /// </summary>
    public class MDFeAutXmlCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Posição cnpjCPF do vetor de dados
        /// </summary>
        private static readonly int cnpjCPF = 1;

        /// <summary>
        /// Construtor da classe de comando do MDFeAutXmlCommand
        /// </summary>
        /// <param name="data">Dados carregados do txt</param>
        public MDFeAutXmlCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Executa o comando atraves da tag autXML
        /// </summary>
        /// <param name="sb">StringBuilder do documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                sb.Append("<autXML>");
                // Only the first line of Data is read and split, so any later lines are ignored.
                var temp = sr.ReadLine();
                var dados = temp.Split(Separator);
                try
                {
                    var cnpjCPF = dados[MDFeAutXmlCommand.cnpjCPF];
                    
                    // Example: an 11-character value takes the CPF branch, while a 14-character
                    // value or an empty field takes the CNPJ branch.
                    if (cnpjCPF.Length > 11
                        || string.IsNullOrWhiteSpace(cnpjCPF))
                    {
                        this.AddTagEmpty("CNPJ", cnpjCPF, sb);
                    }
                    else
                    {
                        this.AddTag("CPF", cnpjCPF, sb, ManifestoAutXml, "<autXML>");
                    }

                }
                catch (IndexOutOfRangeException ioor)
                {
                    // A line with no field 1 is reported here and no child tag is written.
                    Engine.CreateError(new TransformError(NumberLine, ManifestoAutXml, "<autXML>", string.Empty, @"Falta Campos", ioor.Message));
                }
                catch (Exception exp)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoAutXml, "<autXML>", string.Empty, @"Problema não identificado", exp.Message));
                }
                finally
                {
                    // Runs after either catch, so once the try is entered the element is closed
                    // even when a field is missing.
                    sb.Append("</autXML>");
                }
            }
        }
    }
}
