/*
 * Turns one delimited text line into an NFref element that wraps refNF. It writes cUF, AAMM, CNPJ,
 * mod, serie and nNF in that fixed order, taking them from field positions 1 to 6. A missing field
 * or any other failure is passed to Engine.CreateError instead of being thrown. The closing tags
 * are written in finally, so the element stays balanced after an error.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Class Command for NFRef Tag
	/// </summary>
	public class NFeIdeRefNFCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		/// <summary>
		/// These are positions in the split line, and position 0 is never read, so a complete line
		/// needs at least 7 fields.
		/// </summary>
		private static readonly int cUF = 1;
		private static readonly int AAMM = 2;
		private static readonly int CNPJ = 3;
		private static readonly int mod = 4;
		private static readonly int serie = 5;
		private static readonly int nNF = 6;

		/// <summary>
		///     NFeIdeRefNFCommand constructor
		/// </summary>
		/// <param name="data">Parameters for tag </param>
		public NFeIdeRefNFCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			sb.Append("<NFref>");
			sb.Append("<refNF>");
			var fields = Data.Split(Separator);
			try
			{
				// Tags are appended one at a time, so a line with only 4 fields still leaves cUF,
				// AAMM and CNPJ in sb before reading mod throws.
				AddTag("cUF", fields[cUF], sb, NotaIdeRefNF, "<refNF>");
				AddTag("AAMM", fields[AAMM], sb, NotaIdeRefNF, "<refNF>");
				AddTag("CNPJ", fields[CNPJ], sb, NotaIdeRefNF, "<refNF>");
				AddTag("mod", fields[mod], sb, NotaIdeRefNF, "<refNF>");
				AddTag("serie", fields[serie], sb, NotaIdeRefNF, "<refNF>");
				AddTag("nNF", fields[nNF], sb, NotaIdeRefNF, "<refNF>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNF, "<refNF>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNF, "<refNF>", "",
					"Erro não identificado", ex.Message));
			}
			finally
			{
				// This runs on success and on error alike, matching the two opening tags appended
				// before the try.
				sb.Append("</refNF>");
				sb.Append("</NFref>");
			}
		}
	}
}
