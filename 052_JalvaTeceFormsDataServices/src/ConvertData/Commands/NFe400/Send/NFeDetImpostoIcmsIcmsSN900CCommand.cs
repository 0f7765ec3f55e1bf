/*
 * Writes pCredSN and vCredICMSSN, both required, from the first line of Data into the open
 * ICMSSN900 element, between the SN900 header and footer commands. A line with fewer than 3 fields
 * is reported through Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN900CCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIcmsIcmsSN900CCommand(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			using (var input = new StringReader(Data))
			{
				var read = input.ReadLine();
				var fields = read.Split(Separator);
				try
				{
					// If only pCredSN is present, it is written before the failure on vCredICMSSN
					// is recorded, and it stays in the output.
					AddTag("pCredSN", fields[pCredSN], sb, NotaDetImpostoICMSSN900C, "<ICMSSN900>");
					AddTag("vCredICMSSN", fields[vCredICMSSN], sb, NotaDetImpostoICMSSN900C, "<ICMSSN900>");
				}
				catch (IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900C, "<ICMSSN900>", "", "Faltou campos necessários", e.Message));
				}
				catch (Exception e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900C, "<ICMSSN900>", "", "Erro não identificado", e.Message));
                }
			}
		}

        /// <summary>
        /// These are positions 1 and 2 in this record's own split line.
        /// </summary>
        private static readonly int pCredSN = 1;
        private static readonly int vCredICMSSN = 2;
	}
}
