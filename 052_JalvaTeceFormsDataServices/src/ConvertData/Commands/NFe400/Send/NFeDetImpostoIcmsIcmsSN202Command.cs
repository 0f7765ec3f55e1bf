/*
 * Builds an ICMSSN202 XML element from the first line of Data in the same way as the SN201
 * command, but stops after the FCP ST group and writes no pCredSN or vCredICMSSN. Required fields
 * use AddTag, optional fields use AddOptionalTag, and the FCP ST trio goes to
 * AddOptionalMandatoryTagGroup. A short line is reported through Engine.CreateError instead of
 * propagating.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN202Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		public NFeDetImpostoIcmsIcmsSN202Command(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			using (var input = new StringReader(Data))
			{
				// This tag is appended outside the try, and the finally below closes it, so the
				// element is balanced even on error.
				sb.Append("<ICMSSN202>");
				var read = input.ReadLine();
				var fields = read.Split(Separator);
				try
				{
					AddTag("orig", fields[orig], sb, NotaDetImpostoICMSSN202, "<ICMSSN202>");
					AddTag("CSOSN", fields[CSOSN], sb, NotaDetImpostoICMSSN202, "<ICMSSN202>");
					AddTag("modBCST", fields[modBCST], sb, NotaDetImpostoICMSSN202, "<ICMSSN202>");
					AddOptionalTag("pMVAST", fields[pMVAST], sb);
					AddOptionalTag("pRedBCST", fields[pRedBCST], sb);
					AddTag("vBCST", fields[vBCST], sb, NotaDetImpostoICMSSN202, "<ICMSSN202>");
					AddTag("pICMSST", fields[pICMSST], sb, NotaDetImpostoICMSSN202, "<ICMSSN202>");
					AddTag("vICMSST", fields[vICMSST], sb, NotaDetImpostoICMSSN202, "<ICMSSN202>");
					
					// The three FCP ST tags go through the group helper together, not one at a
					// time, and they come after vICMSST in the output.
					AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSSN202, "<ICMSSN202>",
						new AbstractTransformToXml.Tag("vBCFCPST", fields, vBCFCPST, false),
						new AbstractTransformToXml.Tag("pFCPST", fields, pFCPST, false),
						new AbstractTransformToXml.Tag("vFCPST", fields, vFCPST, false)
					);
				}
				catch (IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN202, "<ICMSSN202>", "", "Faltou campos necessários", e.Message));
				}
				catch (Exception e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN202, "<ICMSSN202>", "", "Erro não identificado", e.Message));
                }
				finally
				{
					// This runs on every path, including after a caught exception.
					sb.Append("</ICMSSN202>");
				}
			}
		}

        /// <summary>
        /// The highest index is 11, so the line needs at least 12 fields.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CSOSN = 2;
        private static readonly int modBCST = 3;
        private static readonly int pMVAST = 4;
        private static readonly int pRedBCST = 5;
        private static readonly int vBCST = 6;
        private static readonly int pICMSST = 7;
        private static readonly int vICMSST = 8;
		private static readonly int vBCFCPST = 9;
		private static readonly int pFCPST = 10;
		private static readonly int vFCPST = 11;
    }
}
