/*
 * Writes an NFref element that holds a single refNFe tag taken from field 1. Errors are reported
 * with "<NFref>" as the context, and the closing tag is appended in finally.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Class Command for NFref Tag
	/// </summary>
	public class NFeIdeRefNFeCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int refNFe = 1;

		/// <summary>
		///     NFeIdeRefNFeCommand constructor
		/// </summary>
		/// <param name="data">Parameters for tag </param>
		public NFeIdeRefNFeCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			sb.Append("<NFref>");

			var fields = Data.Split(Separator);
			try
			{
				// refNFe is a direct child of NFref, with no inner wrapper like refNF or refNFP,
				// so "<NFref>" is both the parent and the error context.
				AddTag("refNFe", fields[refNFe], sb, NotaIdeRefNFe, "<NFref>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNFe, "<NFref>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNFe, "<NFref>", "",
					"Erro não identificado", ex.Message));
			}
			finally
			{
				sb.Append("</NFref>");
			}
		}
	}
}
