/*
 * Writes the transporta element from fields 1 to 6 of the input line, all as optional tags. It
 * writes nothing at all when the line has no field after the record identifier.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTranspTransportaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int cnpjCpf = 1;
        private static readonly int xNome = 2;
        private static readonly int IE = 3;
        private static readonly int xEnder = 4;
        private static readonly int xMun = 5;
        private static readonly int UF = 6;


        public NFeTranspTransportaCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(AbstractTransformToXml.Separator);
            // Split always returns at least one element, so Length > 1 guarantees that field 1
            // exists. A line with no separator therefore produces no transporta element.
            if (c.Length > 1)
            {
                sb.Append("<transporta>");

                try
                {
                    // A value longer than 11 characters becomes CNPJ, and anything else becomes
                    // CPF. A 14-digit number gives CNPJ, while an 11-digit number or an empty
                    // field gives CPF.
                    if (c[cnpjCpf].Length > 11)
                    { 
                        AddOptionalTag("CNPJ", c, cnpjCpf, sb);
                    }
                    else
                    {
                        AddOptionalTag("CPF", c, cnpjCpf, sb);
                    }
                    AddOptionalTag("xNome", c, xNome, sb);
                    AddOptionalTag("IE", c, IE, sb);
                    AddOptionalTag("xEnder", c, xEnder, sb);
                    AddOptionalTag("xMun", c, xMun, sb);
                    AddOptionalTag("UF", c, UF, sb);

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTranspTransporta, "<veicTransp>", "", "Faltou campos necessários", e.Message));
                }

                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTranspTransporta, "<veicTransp>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    // Closing in finally keeps transporta balanced even when a later step throws.
                    sb.Append("</transporta>");
                }
            }

        }
    }
}
