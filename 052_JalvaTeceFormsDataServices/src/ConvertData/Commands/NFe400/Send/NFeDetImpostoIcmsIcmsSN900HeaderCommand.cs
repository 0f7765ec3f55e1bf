/*
 * Opens an ICMSSN900 element and writes orig and CSOSN from the first line of Data, leaving the
 * element open for the A, B and C commands and the footer. A missing CSOSN is reported through
 * Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN900HeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		public NFeDetImpostoIcmsIcmsSN900HeaderCommand(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			using (var input = new StringReader(Data))
			{
				// This tag is not closed here, even on error; the footer command appends the
				// closing tag.
				sb.Append("<ICMSSN900>");
				var read = input.ReadLine();
				var fields = read.Split(Separator);
				try
				{
					// orig is passed as the array and the index, not as fields[orig], so the
					// indexing is done inside that overload and not at this call.
					AddOptionalTag("orig", fields, orig, sb);
					AddTag("CSOSN", fields[CSOSN], sb, NotaDetImpostoICMSSN900, "<ICMSSN900>");
				}
				catch (IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900, "<ICMSSN900>", "", "Faltou campos necessários", e.Message));
				}
				catch (Exception e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900, "<ICMSSN900>", "", "Erro não identificado", e.Message));
				}
			}
		}

		private static readonly int orig = 1;
		private static readonly int CSOSN = 2;
    }
}
