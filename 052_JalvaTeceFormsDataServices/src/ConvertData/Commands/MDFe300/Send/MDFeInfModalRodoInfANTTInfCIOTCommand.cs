/*
 * Writes an infCIOT element from the first separated line of Data: an optional CIOT from position
 * 1, then either a CNPJ or a CPF tag from position 2, chosen by the value's length. The opening
 * tag is appended before parsing. The closing tag is appended after the try/catch, so it follows
 * both success and any error recorded through Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalRodoInfANTTInfCIOTCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		private static readonly int CIOT = 1;
		private static readonly int CNPJCPF = 2;

		public MDFeInfModalRodoInfANTTInfCIOTCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                sb.Append("<infCIOT>");
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    this.AddOptionalTag("CIOT", parts[CIOT], sb);

                    // For example, "12345678000199" (14 characters) or a blank value goes to CNPJ.
                    // "12345678901" (11 characters), or anything shorter that is not blank, goes
                    // to CPF.
                    if (parts[CNPJCPF].Length > 11 || String.IsNullOrWhiteSpace(parts[CNPJCPF]))
                    {
                        // The CNPJ branch uses AddTagEmpty and passes no error context.
                        this.AddTagEmpty("CNPJ", parts[CNPJCPF], sb);
                    }
                    else
                    {
                        this.AddTag("CPF", parts[CNPJCPF], sb, ManifestoInfModalRodoInfANTTInfCIOT, "<infCIOT>");
                    }
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalRodoInfANTTInfCIOT
                        , "<infCIOT>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalRodoInfANTTInfCIOT
                        , "<infCIOT>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }

                // Placed after the catch blocks, so it runs even after a recorded error.
                sb.Append("</infCIOT>");
            }
        }
    }
}
