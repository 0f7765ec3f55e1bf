/*
 * Writes an obsCont element with an xCampo attribute from field 1 and a child xTexto from field 2.
 * This method never appends the opening of obsCont itself, and only AddAttributes receives the
 * element name. The closing </obsCont> is appended in finally even when a field is missing.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag infCpl - obsCont - xCampo xTexto
	/// </summary>
	public class NFeInfAdicObsContCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int xCampo = 1;

		private static readonly int xTexto = 2;

		/// <summary>
		///     Construtor da classe NFeInfAdicObsContCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInfAdicObsContCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			var fields = Data.Split(Separator);
			try
			{
				// The attribute call must come before xTexto because the attribute belongs to the
				// element that xTexto is nested in.
				AddAttributes("obsCont", "xCampo", fields[xCampo], sb, NotaInfAdicObsCont);
				AddTag("xTexto", fields[xTexto], sb, NotaInfAdicObsCont, "<obsCont>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdicObsCont, "<obsCont>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInfAdicObsCont, "<obsCont>", "",
					"Erro não identificado", ex.Message));
			}
			finally
			{
				// Runs after both success and caught errors, so the element is closed even if
				// xTexto was never written.
				sb.Append("</obsCont>");
			}
		}
	}
}
