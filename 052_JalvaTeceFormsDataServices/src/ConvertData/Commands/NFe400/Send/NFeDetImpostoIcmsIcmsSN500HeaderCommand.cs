/*
 * Opens an ICMSSN500 element and fills it from the first line of Data, but leaves it open; the
 * SN500 footer command appends the closing tag. The fields are orig and CSOSN as required tags,
 * then retained-ST values, the FCP ST retained group and the effective-value group.
 * vICMSSubstituto is the only field checked against the line length, so lines that end at index 12
 * are still accepted. Any other missing index is reported through Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN500HeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		public NFeDetImpostoIcmsIcmsSN500HeaderCommand(string data) : base(data)
		{
			
		}
		public void Execute(StringBuilder sb)
		{
			using (var input = new StringReader(Data))
			{
				// There is no finally here, so the footer command must run after this one to close
				// the tag, even when an error was recorded.
				sb.Append("<ICMSSN500>");
				var read = input.ReadLine();
				var fields = read.Split(Separator);
				try
				{
					AddTag("orig", fields[orig], sb, NotaDetImpostoICMSSN500, "<ICMSSN500>");
					AddTag("CSOSN", fields[CSOSN], sb, NotaDetImpostoICMSSN500, "<ICMSSN500>");
					AddOptionalTag("vBCSTRet", fields[vBCSTRet], sb);
					AddOptionalTag("pST", fields[pST], sb);
					// For example, a line with 13 fields has Length 13, which is not greater than
					// 13, so this tag is skipped. With 14 fields, index 13 is read.
					if (fields.Length > vICMSSubstituto)
					{
						AddOptionalTag("vICMSSubstituto", fields[vICMSSubstituto], sb);
					}
					AddOptionalTag("vICMSSTRet", fields[vICMSSTRet], sb);
					
					// Both groups are passed to the same helper separately, so each set of related
					// tags is handled on its own.
					AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSSN500, "<ICMSSN500>",
						new AbstractTransformToXml.Tag("vBCFCPSTRet", fields, vBCFCPSTRet, false),
						new AbstractTransformToXml.Tag("pFCPSTRet", fields, pFCPSTRet, false),
						new AbstractTransformToXml.Tag("vFCPSTRet", fields, vFCPSTRet, false)
					);
					
					AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSSN500, "<ICMSSN500>",
						new AbstractTransformToXml.Tag("pRedBCEfet", fields, pRedBCEfet, false),
						new AbstractTransformToXml.Tag("vBCEfet", fields, vBCEfet, false),
						new AbstractTransformToXml.Tag("pICMSEfet", fields, pICMSEfet, false),
						new AbstractTransformToXml.Tag("vICMSEfet", fields, vICMSEfet, false)
					);
				}
				catch (IndexOutOfRangeException e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN500, "<ICMSSN500>", "", "Faltou campos necessários", e.Message));
				}
				catch (Exception e)
				{
					Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoICMSSN500, "<ICMSSN500>", "", "Erro não identificado", e.Message));
				}
			}
		}

		private static readonly int orig = 1;
		private static readonly int CSOSN = 2;
		private static readonly int vBCSTRet = 3;
		private static readonly int pST = 4;
		private static readonly int vICMSSTRet = 5;
		private static readonly int vBCFCPSTRet = 6;
		private static readonly int pFCPSTRet = 7;
		private static readonly int vFCPSTRet = 8;
		private static readonly int pRedBCEfet = 9;
		private static readonly int vBCEfet = 10;
		private static readonly int pICMSEfet = 11;
		private static readonly int vICMSEfet = 12;
		/// <summary>
		/// This field has the last index but is written between pST and vICMSSTRet in the output,
		/// so the output order differs from the field order.
		/// </summary>
		private static readonly int vICMSSubstituto = 13;
    }
}
