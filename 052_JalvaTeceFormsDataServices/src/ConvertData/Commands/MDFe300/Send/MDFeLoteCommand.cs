/*
 * Writes the idLote tag for an enviMDFe batch from a delimited record whose position 1 is the
 * batch id. Unlike the other commands, it splits the whole Data string rather than only its first
 * line. Errors are recorded under the MDFeIdLote section.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using log4net;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe que cria a tag 'idLote' do arquivo MDFe
    /// </summary>
    public class MDFeLoteCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int loteId = 1;

        /// <summary>
        /// Construtor MDFeLoteCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeLoteCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Executa o comando
        /// </summary>
        /// <param name="sb">conteudo de saida</param>
        public void Execute(StringBuilder sb)
        {
            var fields = Data.Split(Separator);

            try
            {
                //Sintaxe da tag:
                //id + loteId 
                AddTag("idLote", fields[loteId], sb, fields[id], "enviMDFe");
            }
            catch (IndexOutOfRangeException e)
            {
                // A record with only position 0 lands here.
                Engine.CreateError(new TransformError(NumberLine, MDFeIdLote, "<enviMDFe>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, MDFeIdLote, "<enviMDFe>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
