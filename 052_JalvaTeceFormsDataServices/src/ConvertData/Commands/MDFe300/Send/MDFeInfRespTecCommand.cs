/*
 * Writes one <infRespTec> element from the first line of Data. CNPJ, xContato, email and fone at
 * positions 1 to 4 go through AddTag, then idCSRT and hashCSRT at positions 5 and 6 are passed as
 * one group. The opening tag precedes the try and the closing tag sits in finally. So once the
 * line has been split, the element is closed even when a field error is recorded.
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
    /// Classe que cria a tag 'infRespTec' dos Arquivos do MDFe
    /// </summary>
    public class MDFeInfRespTecCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int xContato = 2;
        private static readonly int email = 3;
        private static readonly int fone = 4;
        private static readonly int idCSRT = 5;
        private static readonly int hashCSRT = 6;

        /// <summary>
        /// Construtor MDFeInfRespTecCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfRespTecCommand(string data) : base(data)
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
                sb.Append("<infRespTec>");

                var fields = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CNPJ", fields[CNPJ], sb, ManifestoInfRespTec, "<infRespTec>");
                    AddTag("xContato", fields[xContato], sb, ManifestoInfRespTec, "<infRespTec>");
                    AddTag("email", fields[email], sb, ManifestoInfRespTec, "<infRespTec>");
                    AddTag("fone", fields[fone], sb, ManifestoInfRespTec, "<infRespTec>");
                    // idCSRT and hashCSRT are passed as Tag objects built from the array and an
                    // index rather than as fields[idCSRT], so this line does not index the array
                    // itself. What happens when positions 5 or 6 are absent is decided by Tag and
                    // AddOptionalMandatoryTagGroup.
                    AddOptionalMandatoryTagGroup(sb, ManifestoInfRespTec, "<infRespTec>", new Tag("idCSRT", fields, idCSRT, false), new Tag("hashCSRT", fields, hashCSRT, false));

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfRespTec, "<infRespTec>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfRespTec, "<infRespTec>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Unlike the prop and condutor commands, the closing tag is written whether or
                    // not the try completed.
                    sb.Append("</infRespTec>");
                }
            }
        }
    }
}
