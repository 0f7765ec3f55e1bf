/*
 * Opens infAdic and then writes the optional infAdFisco and infCpl children. The closing tag is
 * not written here. Everything from field 2 onward is rejoined into infCpl, so separator
 * characters inside that free text are kept.
 */
using System;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag infAdic
	/// </summary>
	public class NFeInfAdicHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int infAdFisco = 1;

		private static readonly int infCpl = 2;

		/// <summary>
		///     Construtor da classe NFeInfAdicHeaderCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInfAdicHeaderCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			sb.Append("<infAdic>");
			var fields = Data.Split(Separator);
			try
			{
				AddOptionalTag("infAdFisco", fields, infAdFisco, sb);
				// With Separator '|', "X|fisco" has Length 2, and 2 - 1 = 1 < 2, so the method
				// returns without an infCpl tag.
				if (fields.Length - 1 < infCpl)
				{
					return;
				}

				// With Separator '|', "X|f|a|b" skips the first two fields and joins "a" and "b"
				// back into "a|b", so the whole tail becomes one infCpl value.
				AddOptionalTag("infCpl", string.Join(Separator.ToString(), fields.Skip(infCpl)), sb);
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdic, "<infAdic>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdic, "<infAdic>", "",
					"Erro não identificado", ex.Message));
			}
		}
	}
}
