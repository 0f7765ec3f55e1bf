/*
 * Writes one <prop> element from the first line of Data, reading a document number, RNTRC, xNome,
 * IE, UF and tpProp at positions 1 to 6. The length of the document number decides whether a CNPJ
 * or a CPF tag is written. Reading errors become TransformError records under the
 * ManifestoInfModalRodoVeicReboqueProp section.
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
    /// Classe que cria a tag 'prop' dos Arquivos do MDFe
    /// </summary>
    public class MDFeInfModalRodoVeicReboquePropCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int cpfCNPJ = 1;
        private static readonly int RNTRC = 2;
        private static readonly int xNome = 3;
        private static readonly int IE = 4;
        private static readonly int UF = 5;
        private static readonly int tpProp = 6;

        /// <summary>
        /// Construtor MDFeInfModalRodoVeicReboquePropCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfModalRodoVeicReboquePropCommand(string data) : base(data)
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
                    sb.Append("<prop>");

                    // Values longer than 11 characters, and empty or whitespace-only values, go
                    // out as CNPJ through AddTagEmpty. Anything of 1 to 11 non-blank characters
                    // goes out as CPF. So a 14-digit value yields CNPJ, an 11-digit value yields
                    // CPF, and an empty value yields CNPJ with the empty text handed to
                    // AddTagEmpty.
                    if (fields[cpfCNPJ].Length > 11 || string.IsNullOrWhiteSpace(fields[cpfCNPJ]))
                        AddTagEmpty("CNPJ", fields[cpfCNPJ], sb);
                    else
                        AddTag("CPF", fields[cpfCNPJ], sb, ManifestoInfModalRodoVeicReboqueProp, "<prop>");
                    AddTag("RNTRC", fields[RNTRC], sb, ManifestoInfModalRodoVeicReboqueProp, "<prop>");
                    AddTag("xNome", fields[xNome], sb, ManifestoInfModalRodoVeicReboqueProp, "<prop>");
                    // IE and UF go through AddOptionalTag; the other tags go through AddTag.
                    AddOptionalTag("IE", fields[IE], sb);
                    AddOptionalTag("UF", fields[UF], sb);
                    AddTag("tpProp", fields[tpProp], sb, ManifestoInfModalRodoVeicReboqueProp, "<prop>");

                    // Reached only when every field was read. After an exception, sb keeps <prop>
                    // and any children already written, without this closing tag.
                    sb.Append("</prop>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicReboqueProp, "<prop>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicReboqueProp, "<prop>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
