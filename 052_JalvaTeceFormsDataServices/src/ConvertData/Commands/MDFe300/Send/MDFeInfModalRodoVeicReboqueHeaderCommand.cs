/*
 * Starts a veicReboque element from one delimited line. It appends <veicReboque> and then the
 * vehicle tags read at positions 1 to 6. The element is left open for the footer command, which
 * writes tpCar and UF and closes it. Errors are recorded through Engine.CreateError rather than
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
    /// Classe que cria a tag 'veicReboque' dos Arquivos do MDFe
    /// </summary>
    public class MDFeInfModalRodoVeicReboqueHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int cInt = 1;
        private static readonly int placa = 2;
        private static readonly int RENAVAM = 3;
        private static readonly int tara = 4;
        private static readonly int capKG = 5;
        private static readonly int capM3 = 6;

        /// <summary>
        /// Construtor MDFeInfModalRodoVeicReboqueHeaderCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfModalRodoVeicReboqueHeaderCommand(string data) : base(data)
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
                // Written before the fields are read, so the element is opened even when the line
                // turns out to be short.
                sb.Append("<veicReboque>");

                var fields = reader.ReadLine().Split(Separator);
                try
                {
                    // cInt, RENAVAM and capM3 go through AddOptionalTag. placa, tara and capKG go
                    // through AddTag with the same section and parent tag the catch blocks pass to
                    // TransformError.
                    AddOptionalTag("cInt", fields[cInt], sb);
                    AddTag("placa", fields[placa], sb, ManifestoInfModalRodoVeicReboque, "<veicReboque>");
                    AddOptionalTag("RENAVAM", fields[RENAVAM], sb);
                    AddTag("tara", fields[tara], sb, ManifestoInfModalRodoVeicReboque, "<veicReboque>");
                    AddTag("capKG", fields[capKG], sb, ManifestoInfModalRodoVeicReboque, "<veicReboque>");
                    AddOptionalTag("capM3", fields[capM3], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Tags written before the failing index stay in sb. For example, a line with
                    // four fields (positions 0 to 3) yields cInt, placa and RENAVAM, then fails at
                    // tara.
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicReboque, "<veicReboque>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicReboque, "<veicReboque>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
