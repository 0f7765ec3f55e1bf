/*
 * Opens the toma element and writes its identity fields from one delimited line, leaving the
 * element open; CTeOSInfCTeTomaFooterCommand appends the closing tag. Field 1 becomes CNPJ or CPF
 * depending on its length. IE and xNome are required, and xFant and fone are optional. Errors are
 * recorded through Engine.CreateError.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeTomaHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		private static readonly int CNPJ_CPF = 1;
		private static readonly int IE = 2;
		private static readonly int xNome = 3;
		private static readonly int xFant = 4;
		private static readonly int fone = 5;
		
		public CTeOSInfCTeTomaHeaderCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			var values = Data.Split(Separator);
			try
			{
				sb.Append("<toma>");
				// Values longer than 11 characters, or empty values, select CNPJ through
				// AddTagEmpty; otherwise CPF is used. An 11-character value gives CPF and a
				// 14-character value gives CNPJ.
				if (values[CNPJ_CPF].Length > 11 || values[CNPJ_CPF].Length == 0) { AddTagEmpty("CNPJ", values[CNPJ_CPF], sb); }
				else AddTag("CPF", values[CNPJ_CPF], sb, ConhecimentoToma, "<toma>");
				AddTag("IE", values[IE], sb, ConhecimentoToma, "<toma>");
				AddTag("xNome", values[xNome], sb, ConhecimentoToma, "<toma>");
				AddOptionalTag("xFant", values[xFant], sb);
				AddOptionalTag("fone", values[fone], sb);
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Falta Campos", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Problema não identificado", ex.Message));
			}
		}
	}
}
