/*
 * Builds the infRespTec element from only the first line of Data. CNPJ, xContato, email and fone
 * come from fields 1 to 4 as required tags. idCSRT and hashCSRT, from fields 5 and 6, are handed
 * over together as a group. Errors go to Engine.CreateError with their own messages, and the
 * closing tag is appended in finally.
 */
using System;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag infRespTec
	/// </summary>
	public class NFeInfRespTecCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int CNPJ = 1;

		private static readonly int xContato = 2;

		private static readonly int email = 3;

		private static readonly int fone = 4;

		private static readonly int idCSRT = 5;

		private static readonly int hashCSRT = 6;

		/// <summary>
		///     Construtor da classe NFeInfRespTecCommand
		/// </summary>
		/// <param name="data">Parametros usados na criação da tag</param>
		public NFeInfRespTecCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			// Data can hold several lines, but only the first is read and split, and any text
			// after the first line break is ignored.
			using (var stringReader = new StringReader(Data))
			{
				sb.Append("<infRespTec>");
				var fields = stringReader.ReadLine().Split(Separator);
				try
				{
					AddTag("CNPJ", fields[CNPJ], sb, NotaInfRespTec, "<infRespTec>");
					AddTag("xContato", fields[xContato], sb, NotaInfRespTec, "<infRespTec>");
					AddTag("email", fields[email], sb, NotaInfRespTec, "<infRespTec>");
					AddTag("fone", fields[fone], sb, NotaInfRespTec, "<infRespTec>");
					// Both CSRT fields are passed as Tag objects built from the array and their
					// indexes, so the helper decides on the pair as a whole and neither field is
					// indexed directly here.
					AddOptionalMandatoryTagGroup(sb, NotaInfRespTec, "<infRespTec>",
						new Tag("idCSRT", fields, idCSRT, false),
						new Tag("hashCSRT", fields, hashCSRT, false));
				}
				catch (IndexOutOfRangeException ex)
				{
					Engine.CreateError(new TransformError(NumberLine, NotaInfRespTec, "<infRespTec>", "",
						"Falta Campos", ex.Message));
				}
				catch (Exception ex)
				{
					Engine.CreateError(new TransformError(NumberLine, NotaInfRespTec, "<infRespTec>", "",
						"Problema não identificado", ex.Message));
				}
				finally
				{
					// Runs inside the using block, after either success or a caught error, so the
					// element always closes.
					sb.Append("</infRespTec>");
				}
			}
		}
	}
}
