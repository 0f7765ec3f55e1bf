/*
 * Writes modBC, vBC, optional pRedBC, pICMS and vICMS from the first line of Data into an
 * ICMSSN900 element that this command neither opens nor closes; the SN900 header and footer
 * commands do that. Errors are reported under the NotaDetImpostoICMSSN900A record with the
 * ICMSSN900 tag as context.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN900ACommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIcmsIcmsSN900ACommand(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			using (var input = new StringReader(Data))
			{
				// No tag is appended before the try, so a short line adds only the tags written
				// before the failure.
				var read = input.ReadLine();
				var fields = read.Split(Separator);
				try
				{
					AddTag("modBC", fields[modBC], sb, NotaDetImpostoICMSSN900A, "<ICMSSN900>");
					AddTag("vBC", fields[vBC], sb, NotaDetImpostoICMSSN900A, "<ICMSSN900>");
					AddOptionalTag("pRedBC", fields[pRedBC], sb);
					AddTag("pICMS", fields[pICMS], sb, NotaDetImpostoICMSSN900A, "<ICMSSN900>");
					AddTag("vICMS", fields[vICMS], sb, NotaDetImpostoICMSSN900A, "<ICMSSN900>");
				}
				catch (IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900A, "<ICMSSN900>", "", "Faltou campos necessários", e.Message));
				}
				catch (Exception e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900A, "<ICMSSN900>", "", "Erro não identificado", e.Message));
                }
			}
		}

        /// <summary>
        /// Indices 1 to 5; the line needs at least 6 fields.
        /// </summary>
        private static readonly int modBC = 1;
        private static readonly int vBC = 2;
        private static readonly int pRedBC = 3;
        private static readonly int pICMS = 4;
        private static readonly int vICMS = 5;
	}
}
