/*
 * Writes a procRef element with the required nProc and indProc from fields 1 and 2, and an
 * optional tpAto from field 3. The opening and closing tags are appended outside the try, so the
 * element is balanced whatever happens inside. Failures go to Engine.CreateError with "<procRef>"
 * as the context.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag infAdic - procRef - nProc indProc tpAto
	/// </summary>
	public class NFeInfAdicProcRefCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int nProc = 1;

		private static readonly int indProc = 2;

		private static readonly int tpAto = 3;

		/// <summary>
		///     Construtor da classe NFeInfAdicProcRefCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInfAdicProcRefCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			sb.Append("<procRef>");
			var fields = Data.Split(Separator);
			try
			{
				AddTag("nProc", fields[nProc], sb, NotaInfAdicProcRef, "<procRef>");
				AddTag("indProc", fields[indProc], sb, NotaInfAdicProcRef, "<procRef>");
				// tpAto is passed as the array plus its index, not as fields[tpAto], so this line
				// does not itself index past the end when field 3 is absent.
				AddOptionalTag("tpAto", fields, tpAto, sb);
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdicProcRef, "<procRef>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdicProcRef, "<procRef>", "",
					"Erro não identificado", ex.Message));
			}
			finally
			{
				// Pairs with the opening tag appended before the try.
				sb.Append("</procRef>");
			}
		}
	}
}
