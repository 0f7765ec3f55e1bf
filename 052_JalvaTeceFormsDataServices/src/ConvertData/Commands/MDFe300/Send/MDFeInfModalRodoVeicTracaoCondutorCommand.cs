/*
 * Writes one <condutor> element with xNome and CPF taken from positions 1 and 2 of the first line
 * of Data; position 0 is not read. Both tags go through AddTag. A missing field or other exception
 * is recorded through Engine.CreateError instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using log4net;
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe que cria a tag 'condutor' dos Arquivos do MDFe
    /// </summary>
    public class MDFeInfModalRodoVeicTracaoCondutorCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int xNome = 1;
        private static readonly int CPF = 2;

        /// <summary>
        /// Construtor MDFeInfModalRodoVeicTracaoCondutorCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfModalRodoVeicTracaoCondutorCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Executa o comando
        /// </summary>
        /// <param name="sb">conteudo de saida</param>
        public void Execute(StringBuilder sb)
        {

            using (var reader = new StringReader(Data))
            {
                var fields = reader.ReadLine().Split(Separator);
                try
                {
                    // The opening tag is inside the try, so a line too short to reach xNome still
                    // leaves <condutor> in sb. The closing tag is written only when both fields
                    // were read.
                    sb.Append("<condutor>");
                    AddTag("xNome", fields[xNome], sb, ManifestoInfModalRodoVeicTracaoCondutor, "<condutor>");
                    AddTag("CPF", fields[CPF], sb, ManifestoInfModalRodoVeicTracaoCondutor, "<condutor>");
                    sb.Append("</condutor>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // For example, a line with two fields (positions 0 and 1) writes <condutor>
                    // and xNome, then fails on CPF and lands here.
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracaoCondutor, "<condutor>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracaoCondutor, "<condutor>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
