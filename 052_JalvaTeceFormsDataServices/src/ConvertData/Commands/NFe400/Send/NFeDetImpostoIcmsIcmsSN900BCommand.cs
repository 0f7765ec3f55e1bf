/*
 * Writes the ST part of an ICMSSN900 element from the first line of Data: modBCST, optional pMVAST
 * and pRedBCST, vBCST, pICMSST, vICMSST, then the FCP ST trio through
 * AddOptionalMandatoryTagGroup. It must run between the SN900 header and footer commands, because
 * it writes no element tags of its own. Missing fields are reported under NotaDetImpostoICMSSN900B
 * instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN900BCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIcmsIcmsSN900BCommand(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			using (var input = new StringReader(Data))
			{
				var read = input.ReadLine();
				// The indices below start at 1 again, because this record has its own field layout
				// separate from the header record.
				var fields = read.Split(Separator);
				try
				{
					AddTag("modBCST", fields[modBCST], sb, NotaDetImpostoICMSSN900B, "<ICMSSN900>");
					AddOptionalTag("pMVAST", fields[pMVAST], sb);
					AddOptionalTag("pRedBCST", fields[pRedBCST], sb);
					AddTag("vBCST", fields[vBCST], sb, NotaDetImpostoICMSSN900B, "<ICMSSN900>");
					AddTag("pICMSST", fields[pICMSST], sb, NotaDetImpostoICMSSN900B, "<ICMSSN900>");
					AddTag("vICMSST", fields[vICMSST], sb, NotaDetImpostoICMSSN900B, "<ICMSSN900>");
					
					// These tags are passed as a group after vICMSST, so they appear last within
					// this part of the element.
					AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSSN900B, "<ICMSSN900>",
						new AbstractTransformToXml.Tag("vBCFCPST", fields, vBCFCPST, false),
						new AbstractTransformToXml.Tag("pFCPST", fields, pFCPST, false),
						new AbstractTransformToXml.Tag("vFCPST", fields, vFCPST, false)
					);
				}
				catch (IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900B, "<ICMSSN900>", "", "Faltou campos necessários", e.Message));
				}
				catch (Exception e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN900B, "<ICMSSN900>", "", "Erro não identificado", e.Message));
                }
			}
		}

        /// <summary>
        /// The highest index is 9, so the line needs at least 10 fields.
        /// </summary>
        private static readonly int modBCST = 1;
        private static readonly int pMVAST = 2;
        private static readonly int pRedBCST = 3;
        private static readonly int vBCST = 4;
        private static readonly int pICMSST = 5;
        private static readonly int vICMSST = 6;
		private static readonly int vBCFCPST = 7;
		private static readonly int pFCPST = 8;
		private static readonly int vFCPST = 9;
	}
}
