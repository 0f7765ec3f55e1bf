/*
 * Starts a veicTracao element from one delimited line. It appends <veicTracao> and the vehicle
 * tags at positions 1 to 6. The element is left open for the footer command, which adds tpRod,
 * tpCar and UF and closes it. Errors are recorded through Engine.CreateError instead of being
 * thrown.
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
    public class MDFeInfModalRodoVeicTracaoHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int cInt = 1;
        private static readonly int placa = 2;
        private static readonly int RENAVAM = 3;
        private static readonly int tara = 4;
        private static readonly int capKG = 5;
        private static readonly int capM3 = 6;

        /// <summary>
        /// Construtor MDFeInfModalRodoVeicTracaoHeaderCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfModalRodoVeicTracaoHeaderCommand(string data) : base(data)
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
                // Appended before the fields are read, so the element is opened even for a short
                // line.
                sb.Append("<veicTracao>");

                var fields = reader.ReadLine().Split(Separator);
                try
                {
                    // Only placa and tara go through AddTag here. cInt, RENAVAM, capKG and capM3
                    // go through AddOptionalTag, whereas the veicReboque header sends capKG
                    // through AddTag.
                    AddOptionalTag("cInt", fields[cInt], sb);
                    AddTag("placa", fields[placa], sb, ManifestoInfModalRodoVeicTracao, "<veicTracao>");
                    AddOptionalTag("RENAVAM", fields[RENAVAM], sb);
                    AddTag("tara", fields[tara], sb, ManifestoInfModalRodoVeicTracao, "<veicTracao>");
                    AddOptionalTag("capKG", fields[capKG], sb);
                    AddOptionalTag("capM3", fields[capM3], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Tags already written stay in sb. For example, a line with three fields
                    // (positions 0 to 2) yields cInt and placa, then fails at RENAVAM.
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracao, "<veicTracao>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracao, "<veicTracao>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
