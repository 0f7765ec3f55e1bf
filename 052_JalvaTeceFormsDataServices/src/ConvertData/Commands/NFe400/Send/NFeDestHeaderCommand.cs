/*
 * Opens the dest element and writes the identifier in field 1 plus xNome from field 2 of the first
 * line of Data. Field 1 is classified by length and by IsCnpj or IsCpf into CNPJ, CPF or
 * idEstrangeiro, the last written as an empty tag when the field is blank. The element is left
 * open; NFeDestFooterCommand appends </dest>, so the two must run in that order.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDestHeaderCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        private static readonly int cnpjCpfIdEstrangeiro = 1;
        private static readonly int xNome = 2;

        public NFeDestHeaderCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Appended before any parsing, so <dest> is present even when the record fails.
                sb.Append(@"<dest>");

                string line = reader.ReadLine();

                var values = line.Split(Separator);

                try
                {
                    // The length test runs first and && short-circuits, so IsCnpj only sees
                    // 14-character values.
                    if (values[cnpjCpfIdEstrangeiro].Length == 14 && IsCnpj(values[cnpjCpfIdEstrangeiro]))
                    {
                        AddTag("CNPJ", values[cnpjCpfIdEstrangeiro], sb, NotaDest, "<dest>");
                    }
                    else if (values[cnpjCpfIdEstrangeiro].Length == 11 && IsCpf(values[cnpjCpfIdEstrangeiro]))
                    {
                        AddTag("CPF", values[cnpjCpfIdEstrangeiro], sb, NotaDest, "<dest>");
                    }
                    else
                    {
                        // Reached by any value that is neither a 14-character value accepted by
                        // IsCnpj nor an 11-character one accepted by IsCpf; a 14-character value
                        // that IsCnpj rejects also fails the 11-length test and lands here.
                        if (String.IsNullOrWhiteSpace(values[cnpjCpfIdEstrangeiro]))
                        {
                            // A blank or whitespace-only field yields an empty idEstrangeiro
                            // element without going through AddTag.
                            AddTagEmpty("idEstrangeiro", "", sb);
                        }
                        else
                        {
                            AddTag("idEstrangeiro", values[cnpjCpfIdEstrangeiro], sb, NotaDest, "<dest>");
                        }
                    }

                    // A two-field line throws on values[xNome] after the identifier branch has
                    // already run.
                    AddOptionalTag("xNome", values[xNome], sb);

                }
                catch (IndexOutOfRangeException iore)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDest,
                                "<dest>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDest,
                                "<dest>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
            }
        }

    }
}
