/*
 * Starts an inutNFe document by writing the XML declaration and the root element with its
 * namespace and versao attribute. It also sets Engine.Version to the version with its dots
 * removed, read as an integer. When Engine.Parans.InsertAutomaticFields is on and field 1 is
 * empty, Parans.AutomaticVersion is used instead. The root element is left open here.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag inutNFe
	/// </summary>
	public class NFeInutHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int _Version = 1;

		/// <summary>
		///     Construtor da classe NFeInutHeaderCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInutHeaderCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			var fields = Data.Split(Separator);
			// This first value is replaced in both branches below, so it only serves as the
			// declaration.
			var stringVersao = fields[_Version];

			if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[_Version]))
			{
				stringVersao = Engine.Parans.AutomaticVersion;
				// For example, an automatic version of "4.00" becomes "400".
				stringVersao = stringVersao.Replace(".", "");
			}
			else
			{
				// The dots are removed only for the numeric Engine.Version, and the attribute
				// written below keeps the original text.
				stringVersao = fields[_Version].Replace(".", "");
			}

			try
			{
				// Runs before anything is appended, so a version that does not parse as an integer
				// leaves sb unchanged and is reported through the general catch.
				Engine.Version = Convert.ToInt32(stringVersao);

				sb.Append(
					"<?xml version=\"1.0\" encoding=\"UTF-8\"?><inutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"");
				if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[_Version]))
				{
					// The attribute keeps the dotted form: "4.00" is written as versao="4.00",
					// while Engine.Version becomes 400.
					sb.Append(Engine.Parans.AutomaticVersion).Append("\">");
				}
				else
				{
					sb.Append(fields[_Version]).Append("\">");
					if (string.IsNullOrEmpty(fields[_Version]))
					{
						Engine.CreateError(new TransformError(NumberLine, NotaInut, "<inutNFe>", "",
							"Campo  versão obrigatório.", ""));
					}
				}
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInut, "<inutNFe>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInut, "<inutNFe>", "",
					"Erro não identificado", ex.Message));
			}
		}
	}
}
