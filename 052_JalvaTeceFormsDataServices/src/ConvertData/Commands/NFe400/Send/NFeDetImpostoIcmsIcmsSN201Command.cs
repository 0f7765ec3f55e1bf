/*
 * Turns one separator-delimited text record into an ICMSSN201 XML element appended to the shared
 * StringBuilder. Only the first line of Data is split, and each field is picked by the fixed index
 * constants below. The call order sets the order of the child tags. Required fields go through
 * AddTag with the record and tag context for errors, optional ones through AddOptionalTag, and the
 * three FCP ST fields are handed together to AddOptionalMandatoryTagGroup. A line that is too
 * short is reported through Engine.CreateError rather than thrown, and the element is still
 * closed.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN201Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		public NFeDetImpostoIcmsIcmsSN201Command(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			using (var input = new StringReader(Data))
			{
				// The opening tag is written before the try, so it stays in the output even when
				// reading the fields fails.
				sb.Append("<ICMSSN201>");
				var read = input.ReadLine();
				// Index 0 of the split line is never read here; the data fields start at index 1.
				var fields = read.Split(Separator);
				try
				{
					AddTag("orig", fields[orig], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
					AddTag("CSOSN", fields[CSOSN], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
					AddTag("modBCST", fields[modBCST], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
					AddOptionalTag("pMVAST", fields[pMVAST], sb);
					AddOptionalTag("pRedBCST", fields[pRedBCST], sb);
					AddTag("vBCST", fields[vBCST], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
					AddTag("pICMSST", fields[pICMSST], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
					AddTag("vICMSST", fields[vICMSST], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
					
					AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSSN201, "<ICMSSN201>",
						new AbstractTransformToXml.Tag("vBCFCPST", fields, vBCFCPST, false),
						new AbstractTransformToXml.Tag("pFCPST", fields, pFCPST, false),
						new AbstractTransformToXml.Tag("vFCPST", fields, vFCPST, false)
					);
					
					AddTag("pCredSN", fields[pCredSN], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
					AddTag("vCredICMSSN", fields[vCredICMSSN], sb, NotaDetImpostoICMSSN201, "<ICMSSN201>");
				}
				catch (IndexOutOfRangeException e)
				{
					// Tags written before the failing index stay in the builder, so the element
					// may be partial. The error is recorded and Execute returns normally.
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN201, "<ICMSSN201>", "", "Faltou campos necessários", e.Message));
				}
				catch (Exception e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN201, "<ICMSSN201>", "", "Erro não identificado", e.Message));
                }
				finally
				{
					// Closing in finally keeps the opening and closing tags balanced on both the
					// success and the error paths.
					sb.Append("</ICMSSN201>");
				}
			}
		}

        /// <summary>
        /// Positions in the split line, from 1 to 13; a line needs at least 14 fields to reach
        /// vCredICMSSN.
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
		private static readonly int pCredSN = 12;
		private static readonly int vCredICMSSN = 13;
    }
}
