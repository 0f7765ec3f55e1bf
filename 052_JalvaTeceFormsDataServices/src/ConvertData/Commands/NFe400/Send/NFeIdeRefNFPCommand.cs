/*
 * Turns one delimited text line into an NFref element that wraps refNFP. It writes cUF, AAMM, a
 * CNPJ or CPF, IE, mod, serie and nNF from positions 1 to 7. Errors go to Engine.CreateError, and
 * both closing tags are always appended in finally.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Class Command for refNFP Tag
	/// </summary>
	public class NFeIdeRefNFPCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int cUF = 1;
		private static readonly int AAMM = 2;
		/// <summary>
		/// One position holds either document number, and the tag name is chosen by its length when
		/// the element is written.
		/// </summary>
		private static readonly int CNPJCPF = 3;
		private static readonly int IE = 4;
		private static readonly int mod = 5;
		private static readonly int serie = 6;
		private static readonly int nNF = 7;

		/// <summary>
		///     NFeIdeRefNFPCommand constructor
		/// </summary>
		/// <param name="data">Parameters for tag </param>
		public NFeIdeRefNFPCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			sb.Append("<NFref>");
			sb.Append("<refNFP>");
			var fields = Data.Split(Separator);
			try
			{
				AddTag("cUF", fields[cUF], sb, NotaIdeRefNFP, "<refNFP>");
				AddTag("AAMM", fields[AAMM], sb, NotaIdeRefNFP, "<refNFP>");
				// Any value longer than 11 characters becomes CNPJ: a 14-character value gives
				// CNPJ, while an 11-character or empty value gives CPF.
				AddTag(fields[CNPJCPF].Length > 11 ? "CNPJ" : "CPF", fields[CNPJCPF], sb, NotaIdeRefNFP, "<refNFP>");
				// IE goes through AddTagEmpty instead of AddTag and is not given the NotaIdeRefNFP
				// and "<refNFP>" context arguments that the other tags pass.
				AddTagEmpty("IE", fields[IE], sb);
				AddTag("mod", fields[mod], sb, NotaIdeRefNFP, "<refNFP>");
				AddTag("serie", fields[serie], sb, NotaIdeRefNFP, "<refNFP>");
				AddTag("nNF", fields[nNF], sb, NotaIdeRefNFP, "<refNFP>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNFP, "<refNFP>",
					"", "Faltou campos necessários",
					ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNFP, "<refNFP>", "",
					"Erro não identificado", ex.Message));
			}
			finally
			{
				// Closes in reverse order of the opening appends, so refNFP ends inside NFref.
				sb.Append("</refNFP>");
				sb.Append("</NFref>");
			}
		}
	}
}
