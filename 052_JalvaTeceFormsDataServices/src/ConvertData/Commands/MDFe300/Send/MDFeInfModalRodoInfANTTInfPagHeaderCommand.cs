/*
 * Opens an infPag element and writes its first children from a delimited record: an optional xNome
 * from field 1, then a single identity tag chosen from field 2. The element is left open, and the
 * output is only balanced once the footer command appends </infPag>. The middle and tpAntecip
 * commands report their errors under the same record and parent tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTInfPagHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int xNome = 1;
        private static readonly int cnpjCpfId = 2;

        public MDFeInfModalRodoInfANTTInfPagHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Append tag infPag
                sb.Append("<infPag>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddOptionalTag(nameof(xNome), fields[xNome], sb);

                    // The identity tag is chosen by length and check: 14 characters that pass
                    // IsCnpj give CNPJ, and 11 characters that pass IsCpf give CPF. An
                    // 11-character value that fails IsCpf is not dropped but falls through to
                    // idEstrangeiro.
                    if (fields[cnpjCpfId].Length == 14 && IsCnpj(fields[cnpjCpfId]))
                    {
                        AddTag("CNPJ", fields[cnpjCpfId], sb, ManifestoInfModalRodoInfANTTInfPag, "<infPag>");
                    }
                    else if (fields[cnpjCpfId].Length == 11 && IsCpf(fields[cnpjCpfId]))
                    {
                        AddTag("CPF", fields[cnpjCpfId], sb, ManifestoInfModalRodoInfANTTInfPag, "<infPag>");
                    }
                    else if (!string.IsNullOrWhiteSpace(fields[cnpjCpfId]))
                    {
                         AddTag("idEstrangeiro", fields[cnpjCpfId], sb, ManifestoInfModalRodoInfANTTInfPag, "<infPag>");
                    }
                    else
                    {
                        // Reached when field 2 is empty or only whitespace, for example "  ".
                        // AddTagEmpty is then called for idEstrangeiro with an empty value instead
                        // of the blank text.
                        AddTagEmpty("idEstrangeiro", "", sb);
                    }
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPag, "<infPag>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPag, "<infPag>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
