/*
 * Writes an obsFisco element with an xCampo attribute from field 1 and a child xTexto from field
 * 2. This method never appends the opening of obsFisco, and only AddAttributes receives the
 * element name. The closing tag is appended in finally, and errors are reported with "<obsFisco>"
 * as the context.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag infAdic - obsFisco - xCampo xTexto
	/// </summary>
	public class NFeInfAdicObsFiscoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int xCampo = 1;

		private static readonly int xTexto = 2;

		/// <summary>
		///     Construtor da classe NFeInfAdicObsFiscoCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInfAdicObsFiscoCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			var fields = Data.Split(Separator);
			try
			{
				// This must precede the xTexto call, since the attribute sits on the element that
				// contains xTexto.
				AddAttributes("obsFisco", "xCampo", fields[xCampo], sb, NotaInfAdicObsFisco);
				AddTag("xTexto", fields[xTexto], sb, NotaInfAdicObsFisco, "<obsFisco>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdicObsFisco, "<obsFisco>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdicObsFisco, "<obsFisco>", "",
					"Erro não identificado", ex.Message));
			}
			finally
			{
				// Always closes, so a line missing xTexto still yields a closed obsFisco.
				sb.Append("</obsFisco>");
			}
		}
	}
}
