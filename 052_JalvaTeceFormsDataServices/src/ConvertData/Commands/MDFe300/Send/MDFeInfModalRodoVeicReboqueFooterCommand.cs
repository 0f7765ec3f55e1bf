/*
 * Closes a veicReboque element opened by the matching header command. From the first line of Data
 * it writes tpCar and UF, read at positions 7 and 8, which continue after the header's positions 1
 * to 6.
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
    /// Classe que cria a tag 'veicReboque' dos Arquivos do MDFe
    /// </summary>
    public class MDFeInfModalRodoVeicReboqueFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int tpCar = 7;
        private static readonly int UF = 8;

        /// <summary>
        /// Construtor MDFeInfModalRodoVeicReboqueFooterCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfModalRodoVeicReboqueFooterCommand(string data) : base(data)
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
                // Only the first line of Data is split; any further lines are ignored.
                var fields = reader.ReadLine().Split(Separator);
                try
                {
                    // Both tags go through AddTag with the same section and parent tag that the
                    // catch blocks pass to TransformError.
                    AddTag("tpCar", fields[tpCar], sb, ManifestoInfModalRodoVeicReboque, "<veicReboque>");
                    AddTag("UF", fields[UF], sb, ManifestoInfModalRodoVeicReboque, "<veicReboque>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicReboque, "<veicReboque>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicReboque, "<veicReboque>", "", "Problema não identificado", ex.Message));
                }
            }
            // Outside the try and using block, so the element is closed even after a missing field
            // has been recorded as an error. This keeps the header's opening tag balanced.
            sb.Append("</veicReboque>");
        }
    }
}
