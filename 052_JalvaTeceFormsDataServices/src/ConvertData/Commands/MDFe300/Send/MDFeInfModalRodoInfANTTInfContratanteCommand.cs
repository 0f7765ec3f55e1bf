/*
 * Writes the contents of an infContratante element from the first separated line of Data: xNome
 * from position 2 when that field exists, then a single identifier tag chosen from position 1. A
 * 14-character value that passes IsCnpj becomes CNPJ, and an 11-character value that passes IsCpf
 * becomes CPF. Any other non-blank value of 2 to 20 characters becomes idEstrangeiro, and
 * everything else writes no identifier. The opening tag is appended before parsing. Missing fields
 * or other failures go to Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalRodoInfANTTInfContratanteCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Position 1 holds the identifier and position 2 the name. Index 0 is not read.
		/// </summary>
		private static readonly int cnpjCpfIdEstrangeiro = 1;
		private static readonly int xNome = 2;
		/// <summary>
		/// Length bounds for idEstrangeiro, both inclusive.
		/// </summary>
		private const int minIdEstrangeiro = 2;
		private const int maxIdEstrangeiro = 20;

		public MDFeInfModalRodoInfANTTInfContratanteCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                sb.Append("<infContratante>");
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // xNome is written only when a third field exists, so a two-field line skips
                    // it without an error. xNome is emitted before the identifier tag.
                    if (parts.Length > 2)
                    {
                        this.AddTag("xNome", parts[xNome], sb, ManifestoInfModalRodoInfANTTInfContratante, "<infContratante>");
                    }

                    var cnpjCpfEstrangeiro = parts[cnpjCpfIdEstrangeiro];

                    // The length test comes before IsCnpj, so IsCnpj is only called on
                    // 14-character values. The IsCpf branch follows the same pattern with 11
                    // characters.
                    if (cnpjCpfEstrangeiro.Length == 14 && AbstractTransformToXml.IsCnpj(cnpjCpfEstrangeiro))
                    {
                        this.AddTag("CNPJ", cnpjCpfEstrangeiro, sb, ManifestoInfModalRodoInfANTTInfContratante, "<infContratante>");
                    }
                    else if (cnpjCpfEstrangeiro.Length == 11 && AbstractTransformToXml.IsCpf(cnpjCpfEstrangeiro))
                    {
                        this.AddTag("CPF", cnpjCpfEstrangeiro, sb, ManifestoInfModalRodoInfANTTInfContratante, "<infContratante>");
                    }
                    else
                    {
                        // For example, "AB123" (5 characters) is written as idEstrangeiro. An
                        // 11-digit value failing IsCpf also lands here and, being within 2 to 20
                        // characters, is written as idEstrangeiro. A blank value or one of 21 or
                        // more characters writes nothing and records no error.
                        bool obrigatorio = !String.IsNullOrWhiteSpace(cnpjCpfEstrangeiro);
                        bool tamanhoCorreto = cnpjCpfEstrangeiro.Length >= minIdEstrangeiro && cnpjCpfEstrangeiro.Length <= maxIdEstrangeiro;

                        if (obrigatorio && tamanhoCorreto)
                        {
                            this.AddTag(
                                "idEstrangeiro",
                                parts[cnpjCpfIdEstrangeiro],
                                sb,
                                ManifestoInfModalRodoInfANTTInfContratante,
                                "<infContratante>");
                        }
                    }
                }
                catch (IndexOutOfRangeException e)
                {
                    // Reached when the line has fewer than two fields, since position 1 is always
                    // read.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalRodoInfANTTInfContratante
                        , "<infContratante>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalRodoInfANTTInfContratante
                        , "<infContratante>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
            }
        }
    }
}
