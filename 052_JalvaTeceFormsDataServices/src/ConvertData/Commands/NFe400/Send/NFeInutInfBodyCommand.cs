/*
 * Writes the infInut children from fields 1 to 10 in fixed order: tpAmb, xServ, cUF, ano, CNPJ,
 * mod, serie, nNFIni, nNFFin and xJust. tpAmb and mod fall back to Engine.Parans defaults when
 * automatic fields are on and the field is blank. serie, nNFIni and nNFFin are converted through
 * an integer before being written. No infInut tags are appended here, and errors go to
 * Engine.CreateError.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag infInut
	/// </summary>
	public class NFeInutInfBodyCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		/// <summary>
		/// These are positions in the split line, and position 0 is not read, so a complete line
		/// needs 11 fields.
		/// </summary>
		private static readonly int tpAmb = 1;

		private static readonly int xServ = 2;

		private static readonly int cUF = 3;

		private static readonly int ano = 4;

		private static readonly int CNPJ = 5;

		private static readonly int mod = 6;

		private static readonly int serie = 7;

		private static readonly int nNFIni = 8;

		private static readonly int nNFFin = 9;

		private static readonly int xJust = 10;

		/// <summary>
		///     Construtor da classe NFeInutInfBodyCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInutInfBodyCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			var fields = Data.Split(Separator);

			try
			{
				// The default is used only when both hold: the flag is on and the field is null or
				// empty. A non-empty field always wins.
				if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[tpAmb]))
				{
					AddTag("tpAmb", Engine.Parans.AutomaticTpAmb, sb, NotaInutBody, "<infInut>");
				}
				else
				{
					AddTag("tpAmb", fields[tpAmb], sb, NotaInutBody, "<infInut>");
				}

				AddTag("xServ", fields[xServ], sb, NotaInutBody, "<infInut>");
				AddTag("cUF", fields[cUF], sb, NotaInutBody, "<infInut>");
				AddTag("ano", fields[ano], sb, NotaInutBody, "<infInut>");
				AddTag("CNPJ", fields[CNPJ], sb, NotaInutBody, "<infInut>");
				// mod follows the same rule as tpAmb, taking Engine.Parans.AutomaticMod only for a
				// blank field when automatic fields are on.
				if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[mod]))
				{
					AddTag("mod", Engine.Parans.AutomaticMod, sb, NotaInutBody, "<infInut>");
				}
				else
				{
					AddTag("mod", fields[mod], sb, NotaInutBody, "<infInut>");
				}

				// The integer round trip drops leading zeros ("001" becomes "1"). An empty or
				// non-numeric value throws FormatException into the general catch, and the tags
				// after it are skipped while those already appended stay.
				AddTag("serie", Convert.ToInt32(fields[serie]).ToString(), sb, NotaInutBody, "<infInut>");
				AddTag("nNFIni", Convert.ToInt32(fields[nNFIni]).ToString(), sb, NotaInutBody,
					"<infInut>");
				AddTag("nNFFin", Convert.ToInt32(fields[nNFFin]).ToString(), sb, NotaInutBody,
					"<infInut>");
				// xJust is written as it stands, with no default and no conversion.
				AddTag("xJust", fields[xJust], sb, NotaInutBody, "<infInut>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInutBody, "<infInut>", "",
					"Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, NotaInutBody, "<infInut>", "",
					"Erro não identificado", ex.Message));
			}
		}
	}
}
