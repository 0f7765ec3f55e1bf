/*
 * Writes one <lacres> element holding a single nLacre tag read from position 1 of the first line
 * of Data. The opening tag precedes the try and the closing tag sits in finally. So a missing
 * field leaves an empty but closed <lacres>, with the error recorded through Engine.CreateError.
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
    /// Classe que cria a tag 'Lacres' dos Arquivos do MDFe
    /// </summary>
    public class MDFeLacresCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int nLacre = 1;

        /// <summary>
        /// Construtor MDFeLacresCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeLacresCommand(string data) : base(data)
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
                sb.Append("<lacres>");

                var fields = reader.ReadLine().Split(Separator);
                try
                {
                    // Each call emits its own <lacres> wrapper around one nLacre, so two seals
                    // need two calls and produce two <lacres> elements.
                    AddTag("nLacre", fields[nLacre], sb, ManifestoLacres, "<lacres>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoLacres, "<lacres>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoLacres, "<lacres>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Runs after success and after either caught error, closing the wrapper opened
                    // above.
                    sb.Append("</lacres>");
                }
            }
        }
    }
}
