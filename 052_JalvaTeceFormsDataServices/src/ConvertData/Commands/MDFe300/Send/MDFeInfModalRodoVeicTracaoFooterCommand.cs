/*
 * Closes a veicTracao element opened by the matching header command. It writes tpRod, tpCar and,
 * when present, UF from positions 7 to 9 of the first line of Data, continuing after the header's
 * positions 1 to 6. It then appends </veicTracao>.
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
    /// Classe que cria a tag 'veicTracao' dos Arquivos do MDFe
    /// </summary>
    public class MDFeInfModalRodoVeicTracaoFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int tpRod = 7;
        private static readonly int tpCar = 8;
        private static readonly int UF = 9;

        /// <summary>
        /// Construtor MDFeInfModalRodoVeicTracaoFooterCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfModalRodoVeicTracaoFooterCommand(string data) : base(data)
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
                // Only the first line of Data is split.
                var fields = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("tpRod", fields[tpRod], sb, ManifestoInfModalRodoVeicTracao, "<veicTracao>");
                    AddTag("tpCar", fields[tpCar], sb, ManifestoInfModalRodoVeicTracao, "<veicTracao>");
                    // UF at position 9 is written only when the line has at least 10 fields. A
                    // line with exactly 9 fields (positions 0 to 8) skips it instead of failing.
                    if (fields.Length > 9) AddOptionalTag("UF", fields[UF], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracao, "<veicTracao>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracao, "<veicTracao>", "", "Problema não identificado", ex.Message));
                }
            }
            // Outside the try and using block, so the element is closed even after a field error
            // was recorded, matching the header's opening tag.
            sb.Append("</veicTracao>");
        }
    }
}
