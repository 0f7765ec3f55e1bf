/*
 * Writes one <prop> element inside veicTracao content from the first line of Data, using positions
 * 1 to 6 for the document number, RNTRC, xNome, IE, UF and tpProp. The document number's length
 * picks a CNPJ or CPF tag. Any exception is recorded as a TransformError under
 * ManifestoInfModalRodoVeicTracaoProp rather than thrown.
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
    public class MDFeInfModalRodoVeicTracaoPropCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int cpfCNPJ = 1;
        private static readonly int RNTRC = 2;
        private static readonly int xNome = 3;
        private static readonly int IE = 4;
        private static readonly int UF = 5;
        private static readonly int tpProp = 6;

        /// <summary>
        /// Construtor MDFeInfModalRodoVeicTracaoPropCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeInfModalRodoVeicTracaoPropCommand(string data) : base(data)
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

                    // More than 11 characters, or a blank or whitespace-only value, selects CNPJ
                    // through AddTagEmpty. Anything of 1 to 11 non-blank characters selects CPF
                    // through AddTag. For example, "   " counts as blank and goes out as CNPJ,
                    // while an 11-digit value goes out as CPF.
                    if (fields[cpfCNPJ].Length > 11 || string.IsNullOrWhiteSpace(fields[cpfCNPJ]))
                        AddTagEmpty("CNPJ", fields[cpfCNPJ], sb);
                    else
                        AddTag("CPF", fields[cpfCNPJ], sb, ManifestoInfModalRodoVeicTracaoProp, "<prop>");
                    AddTag("RNTRC", fields[RNTRC], sb, ManifestoInfModalRodoVeicTracaoProp, "<prop>");
                    AddTag("xNome", fields[xNome], sb, ManifestoInfModalRodoVeicTracaoProp, "<prop>");
                    // IE and UF use AddOptionalTag; RNTRC, xNome and tpProp use AddTag.
                    AddOptionalTag("IE", fields[IE], sb);
                    AddOptionalTag("UF", fields[UF], sb);
                    AddTag("tpProp", fields[tpProp], sb, ManifestoInfModalRodoVeicTracaoProp, "<prop>");

                    // Only reached when all six positions were read. After an exception, sb holds
                    // <prop> and the children written so far, with no closing tag from this
                    // command.
                    sb.Append("</prop>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracaoProp, "<prop>", "", "Falta Campos", e.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoVeicTracaoProp, "<prop>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
