/*
 * Checks the order of record codes in a text file of MDFe event records before it is turned into
 * XML, and tells the engine which object type each record code maps to. ProcessSemantic reduces
 * each line in _lines to its record code, then walks those codes once and hands each one to a
 * Verify method chosen by a switch. Each Verify method looks at the code just before and just
 * after the current one, using the inherited _lineNumber as the current index, and reports
 * problems through AddError without stopping the walk. ReturnLineType reads the ClassTypes table
 * that the static constructor fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Events
{
	/// <summary>
	/// The accepted layout is 00000, then 10000, then one or more blocks, each starting with 20000
	/// and 21000 and followed by one event detail record, its child records, and optional
	/// 50000-series and 110000 records. Checks compare neighbours only, so nothing here counts
	/// records; Verify110000 is the only method that also looks further back.
	/// </summary>
	public class VerifyMDFeEvent : TransformToXmlVerifyData
	{
		// ReSharper disable InconsistentNaming
		private static readonly string Code00000Invalid = "Código de registro '00000' inválido. O código de registro '00000' deve ser o primeiro registro do arquivo.";
		/// <summary>
		/// Each CodeNNNNNInvalid text is passed to AddError together with its record code when the
		/// record before that code is not one the matching Verify method accepts.
		/// </summary>
		private static readonly string Code10000Invalid = "Código de registro '10000' inválido. O código de registro '10000' deve aparecer após um registro '00000'.";
		private static readonly string Code20000Invalid = "Código de registro '20000' inválido. O código de registro '20000' deve aparecer após um registro '10000', '30000', '31000', '32100' ou '110000'.";
		private static readonly string Code21000Invalid = "Código de registro '21000' inválido. O código de registro '21000' deve aparecer após um registro '20000'.";
		private static readonly string Code30000Invalid = "Código de registro '30000' inválido. O código de registro '30000' deve aparecer após um registro '21000'.";
		private static readonly string Code31000Invalid = "Código de registro '31000' inválido. O código de registro '31000' deve aparecer após um registro '21000'.";
		private static readonly string Code32000Invalid = "Código de registro '32000' inválido. O código de registro '32000' deve aparecer após um registro '21000'.";
		private static readonly string Code32100Invalid = "Código de registro '32100' inválido. O código de registro '32100' deve aparecer após um registro '32000'.";
		private static readonly string Code33000Invalid = "Código de registro '33000' inválido. O código de registro '33000' deve aparecer após um registro '21000'.";
		private static readonly string Code33100Invalid = "Código de registro '33100' inválido. O código de registro '33100' deve aparecer após um registro '33000'.";
		private static readonly string Code34000Invalid = "Código de registro '34000' inválido. O código de registro '34000' deve aparecer após um registro '21000'.";
		private static readonly string Code34100Invalid = "Código de registro '34100' inválido. O código de registro '34100' deve aparecer após um registro '34000'.";
		private static readonly string Code34110Invalid = "Código de registro '34110' inválido. O código de registro '34110' deve aparecer após um registro '34100'.";
		private static readonly string Code34120Invalid = "Código de registro '34120' inválido. O código de registro '34120' deve aparecer após um registro '34110'.";
		private static readonly string Code34130Invalid = "Código de registro '34130' inválido. O código de registro '34130' deve aparecer após um registro '34110' ou '34120'.";
		private static readonly string Code34140Invalid = "Código de registro '34140' inválido. O código de registro '34140' deve aparecer após um registro '34110' ou '34120'.";
		private static readonly string Code34150Invalid = "Código de registro '34150' inválido. O código de registro '34150' deve aparecer após um registro '34110' ou '34120'.";
		private static readonly string Code35000Invalid = "Código de registro '35000' inválido. O código de registro '35000' deve aparecer após um registro '21000'.";
		private static readonly string Code36000Invalid = "Código de registro '36000' inválido. O código de registro '36000' deve aparecer após um registro '21000'.";
		private static readonly string Code36100Invalid = "Código de registro '36100' inválido. O código de registro '36100' deve aparecer após um registro '36000'.";
		private static readonly string Code36110Invalid = "Código de registro '36110' inválido. O código de registro '36110' deve aparecer após um registro '36100'.";
		private static readonly string Code36120Invalid = "Código de registro '36120' inválido. O código de registro '36120' deve aparecer após um registro '36110'.";
		private static readonly string Code36130Invalid = "Código de registro '36130' inválido. O código de registro '36130' deve aparecer após um registro '36110' ou '36120'.";
		private static readonly string Code36140Invalid = "Código de registro '36140' inválido. O código de registro '36140' deve aparecer após um registro '36110' ou '36120'.";
		private static readonly string Code36150Invalid = "Código de registro '36150' inválido. O código de registro '36150' deve aparecer após um registro '36110' ou '36120'.";
		private static readonly string Code50000Invalid = "Código de registro '50000' inválido. O código de registro '50000' deve aparecer após um dos registros: '30000', '31000', '32000', '32100'.";
		private static readonly string Code50100Invalid = "Código de registro '50100' inválido. O código de registro '50100' deve aparecer após um registro '50000' ou '50100' ou '50110'.";
		private static readonly string Code50110Invalid = "Código de registro '50110' inválido. O código de registro '50110' deve aparecer após um registro '50100'.";
		private static readonly string Code50150Invalid = "Código de registro '50150' inválido. O código de registro '50150' deve aparecer após um registro '50000' ou '50100' ou '50110' ou '50150'.";
		private static readonly string Code110000Invalid = "Código de registro '110000' inválido. O código de registro '110000' deve aparecer após um registro '30000' ou '50150'.";
		/// <summary>
		/// The default case of the switch in ProcessSemantic fills {0} with the unrecognised code.
		/// </summary>
		private static readonly string UnknownCode = "Código de registro {0} desconhecido. O código somente pode ser '00000' e aparecer uma única vez no documento";

		/// <summary>
		/// These are the event detail codes. Verify21000 requires the next record to be one of
		/// them, and Verify20000 accepts any of them as the record just before a new 20000.
		/// </summary>
		private static readonly List<string> _eventsLineNumber = new List<string>(new[] { "30000", "31000", "32000", "33000", "34000", "35000", "36000" });
		/// <summary>
		/// These are codes that may close an event block. Only Verify20000 reads this list, to let
		/// a new 20000 block start right after one of them.
		/// </summary>
		private static readonly List<string> _eventsFinalsLineNumber = new List<string>(new[] { "32100", "33100", "34130", "34140", "36130", "36140" });

		/// <summary>
		/// Maps a record code to the type its line is read into. It is filled once by the static
		/// constructor and only read afterwards, through ReturnLineType.
		/// </summary>
		private static readonly IDictionary<string, Type> ClassTypes = new Dictionary<string, Type>();

		/// <summary>
		/// Several codes share a type: 34130, 34140 and 34150 all map to InfBancMDFe, and 50000 and
		/// 50110 both map to string, so a type alone does not identify the code it came from. Codes
		/// 00000, 10000 and the 36100 to 36150 group have no entry.
		/// </summary>
		static VerifyMDFeEvent()
		{
			ClassTypes["20000"] = typeof(EventoMDFe);
			ClassTypes["21000"] = typeof(MDFeInfEvento);
			ClassTypes["30000"] = typeof(DetEventoMDFeCancelamento);
			ClassTypes["31000"] = typeof(DetEventoMDFeEncerramento);
			ClassTypes["32000"] = typeof(DetEventoMDFeInclusaoDeCondutor);
			ClassTypes["32100"] = typeof(CondutorMDFe);
			ClassTypes["33000"] = typeof(DetEventoMDFeInclusaoDFe);
			ClassTypes["33100"] = typeof(InfDocMDFe);
			ClassTypes["34000"] = typeof(DetEventoMDFePagamentoOperacaoTransporte);
			ClassTypes["34100"] = typeof(InfPagMDFe);
			ClassTypes["34110"] = typeof(CompMDFe);
			ClassTypes["34120"] = typeof(InfPrazoMDFe);
			ClassTypes["34130"] = typeof(InfBancMDFe);
			ClassTypes["34140"] = typeof(InfBancMDFe);
			ClassTypes["34150"] = typeof(InfBancMDFe);
			ClassTypes["35000"] = typeof(DetEventoMDFeConfirmacaoServicoTransporte);
			ClassTypes["36000"] = typeof(DetEventoMDFeAlteracaoPagamentoOperacaoTransporte);
			ClassTypes["50000"] = typeof(string);
			ClassTypes["50100"] = typeof(B2BEmailFields);
			ClassTypes["50110"] = typeof(string);
			ClassTypes["50150"] = typeof(B2BDirectory);
			ClassTypes["110000"] = typeof(CancTempoLimite);
		}

		/// <summary>
		/// Works in two passes: first it extracts the codes, then it checks each code against its
		/// neighbours. The checks only report through AddError, so one bad line never hides errors
		/// on later lines.
		/// </summary>
		protected override void ProcessSemantic()
		{
			// Busca apenas o codigo de registro das linhas para sua validação.
			List<string> lineCodes = new List<string>();

			// Exactly one entry is added per input line, so index i in lineList matches line i in
			// _lines. The Verify methods depend on that alignment when they read i - 1 and i + 1.
			foreach (string line in _lines)
			{
				// Lines that are empty or shorter than 4 characters are stored unsplit. An empty
				// line becomes "" and hits the blank-line case. A line such as "abc" becomes the
				// code "abc" and falls to the unknown-code case.
				if (string.IsNullOrEmpty(line) || line.Length < 4)
				{
					lineCodes.Add(line);
					continue;
				}

				// The record code is the first field before the separator. A line with no
				// separator yields the whole line as its code.
				lineCodes.Add(line.Split(AbstractTransformToXml.Separator)[0]);
			}

			// A fixed array lets each Verify method index its neighbours directly. From here on
			// the list is no longer used.
			string[] lineList = lineCodes.ToArray();
			lineCodes.Clear();
			lineCodes = null;

			// Second pass: the loop variable is a record code, not the raw line.
			foreach (string line in lineList)
			{
				// A null entry matches no case label, including "", so it reaches the default
				// case.
				switch (line)
				{
					case "00000":
						Verify00000(lineList);
						break;

					case "10000":
						Verify10000(lineList);
						break;

					case "20000":
						Verify20000(lineList);
						break;

					case "21000":
						Verify21000(lineList);
						break;

					case "30000":
						Verify30000(lineList);
						break;

					case "31000":
						Verify31000(lineList);
						break;

					case "32000":
						Verify32000(lineList);
						break;

					case "32100":
						Verify32100(lineList);
						break;

					case "33000":
						Verify33000(lineList);
						break;

					case "33100":
						Verify33100(lineList);
						break;

					case "34000":
						Verify34000(lineList);
						break;

					case "34100":
						Verify34100(lineList);
						break;

					case "34110":
						Verify34110(lineList);
						break;

					case "34120":
						Verify34120(lineList);
						break;

					case "34130":
						Verify34130(lineList);
						break;

					case "34140":
						Verify34140(lineList);
						break;

					case "34150":
						Verify34150(lineList);
						break;

					case "35000":
						Verify35000(lineList);
						break;

					case "36000":
						Verify36000(lineList);
						break;

					case "36100":
						Verify36100(lineList);
						break;

					case "36110":
						Verify36110(lineList);
						break;

					case "36120":
						Verify36120(lineList);
						break;

					case "36130":
						Verify36130(lineList);
						break;

					case "36140":
						Verify36140(lineList);
						break;

					case "36150":
						Verify36150(lineList);
						break;

					case "50000":
						Verify50000(lineList);
						break;

					case "50100":
						Verify50100(lineList);
						break;

					case "50110":
						Verify50110(lineList);
						break;

					case "50150":
						Verify50150(lineList);
						break;

					case "110000":
						Verify110000(lineList);
						break;

					// Reports the blank line and still advances, so checks on the lines around it
					// see "" as their neighbour.
					case "":
						AddError("Não podem haver linhas em branco no arquivo.", line);
						break;

					// Any code missing from the cases above, including a short line kept whole, is
					// reported as unknown.
					default:
						AddError(string.Format(UnknownCode, line));
						break;
				}

				// The Verify methods read _lineNumber as the index of the current code. It must
				// advance exactly once per entry, even after an error, or every later neighbour
				// lookup shifts by one line.
				_lineNumber++;
			}

			// Clears the array's references once every code has been checked.
			Array.Clear(lineList, 0, lineList.Length);
			lineList = null;
		}

		/// <summary>
		/// A 00000 passes only at index 0 or right after a blank line, because those are the only
		/// ways codeBefore can be empty.
		/// </summary>
		private void Verify00000(string[] lineCodes)
		{
			// This pattern repeats in every Verify method. Index -1 (the first line) becomes "",
			// and the same is done after the last line. Most methods accept "" as a neighbour, so
			// the start and end of the file count as valid edges.
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != string.Empty)
				AddError(Code00000Invalid, "00000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			// The next record must be 10000, or the file must end here.
			if (codeAfter != "10000" && codeAfter != string.Empty)
				AddError("Código de registro '00000' inválido. Está faltando o registro '10000' após o registro '00000'.", "00000");
		}

		/// <summary>
		/// Unlike most checks, the predecessor test has no allowance for "". A 10000 on the first
		/// line, or after a blank line, is reported.
		/// </summary>
		private void Verify10000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "00000")
				AddError(Code10000Invalid, "10000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "20000" && codeAfter != string.Empty)
				AddError("Código de registro '10000' inválido. Está faltando o registro '20000' após o registro '10000'.", "10000");
		}

		private void Verify20000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			// Accepts a predecessor of 10000, 110000, any code in either event list, or "". For
			// example, 20000 after 32100 passes because 32100 is in _eventsFinalsLineNumber, while
			// 20000 after 50150 is reported.
			if (codeBefore != "110000" && !_eventsLineNumber.Contains(codeBefore) && !_eventsFinalsLineNumber.Contains(codeBefore) && codeBefore != "10000" && codeBefore != string.Empty)
				AddError(Code20000Invalid, "20000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "21000" && codeAfter != string.Empty)
				AddError("Código de registro '20000' inválido. Está faltando o registro '21000' após o registro '20000'.", "20000");
		}

		/// <summary>
		/// The successor test uses only _eventsLineNumber, and "" is not in that list. A 21000 on
		/// the last line, or followed by a blank line, is therefore reported.
		/// </summary>
		private void Verify21000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "20000" && codeBefore != string.Empty)
				AddError(Code21000Invalid, "21000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			// Example: 21000 followed by 35000 passes, but 21000 followed by 50000 is reported
			// because 50000 is not an event detail code.
			if (!_eventsLineNumber.Contains(codeAfter))
				AddError("Código de registro '21000' inválido. Está faltando o registro '30000', '31000' ou '32000' ou '33000' ou '34000' ou '35000' ou '36000' após o registro '21000'.", "21000");
		}

		/// <summary>
		/// 30000 is the only event detail code whose successor test accepts 110000 directly,
		/// besides 50000 and the end of the file.
		/// </summary>
		private void Verify30000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "21000" && codeBefore != string.Empty)
				AddError(Code30000Invalid, "30000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50000" && codeAfter != "110000" && codeAfter != string.Empty)
				AddError("Código de registro '30000' inválido. Está faltando o registro '20000', '50000' ou '110000' após o registro '30000'.", "30000");
		}

		/// <summary>
		/// Same predecessor rule as 30000. The next record must be 50000, or the file must end
		/// here.
		/// </summary>
		private void Verify31000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "21000" && codeBefore != string.Empty)
				AddError(Code31000Invalid, "31000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50000" && codeAfter != string.Empty)
				AddError("Código de registro '31000' inválido. Está faltando o registro '20000' ou '50000' após o registro '31000'.", "31000");
		}

		/// <summary>
		/// The successor must be exactly 32100. Because "" is not accepted, a 32000 cannot be the
		/// last line.
		/// </summary>
		private void Verify32000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "21000" && codeBefore != string.Empty)
				AddError(Code32000Invalid, "32000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "32100")
				AddError("Código de registro '32000' inválido. Está faltando o registro '32100' após o registro '32000'.", "32000");
		}

		/// <summary>
		/// Accepts only 32000 or "" before it, so a single 32100 per 32000 is the shape these
		/// checks allow.
		/// </summary>
		private void Verify32100(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "32000" && codeBefore != string.Empty)
				AddError(Code32100Invalid, "32100");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50000" && codeAfter != string.Empty)
				AddError("Código de registro '32100' inválido. Está faltando o registro '20000' ou '50000' após o registro '32100'.", "32100");
		}

		/// <summary>
		/// Like 32000, this requires its child record next, so 33000 cannot end the file.
		/// </summary>
		private void Verify33000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "21000" && codeBefore != string.Empty)
				AddError(Code33000Invalid, "33000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "33100")
				AddError("Código de registro '33000' inválido. Está faltando o registro '33100' após o registro '33000'.", "33000");
		}

		/// <summary>
		/// Both checks accept 33100 itself, so a run of them passes. For example, 33000, 33100,
		/// 33100, 50000 clears every check in turn.
		/// </summary>
		private void Verify33100(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "33000" && codeBefore != "33100" && codeBefore != string.Empty)
				AddError(Code33100Invalid, "33100");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50000" && codeAfter != "33100" && codeAfter != string.Empty)
				AddError("Código de registro '33100' inválido. Está faltando o registro '33100' ou '50000' após o registro '33100'.", "33100");
		}

		/// <summary>
		/// Starts the payment group, whose successor must be 34100. A full group that passes is
		/// 34000, 34100, 34110, 34110, 34120, 34130, 50000.
		/// </summary>
		private void Verify34000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "21000" && codeBefore != string.Empty)
				AddError(Code34000Invalid, "34000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "34100")
				AddError("Código de registro '34000' inválido. Está faltando o registro '34100' após o registro '34000'.", "34000");
		}

		private void Verify34100(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			// 34100 may start again after 34130, 34140 or 34150. This lets several payment groups
			// follow one 34000.
			if (codeBefore != "34000" && codeBefore != "34130" && codeBefore != "34140" && codeBefore != "34150" && codeBefore != string.Empty)
				AddError(Code34100Invalid, "34100");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			// A 34100 may be followed by another 34100 or by 34110. Because "" is not accepted,
			// 34100 cannot be the last line.
			if (codeAfter != "34100" && codeAfter != "34110")
				AddError("Código de registro '34100' inválido. Está faltando o registro '34100' ou '34110' após o registro '34100'.", "34100");
		}

		/// <summary>
		/// Repeats are allowed on both sides, so several 34110 records may stand in a row after one
		/// 34100.
		/// </summary>
		private void Verify34110(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "34100" && codeBefore != "34110" && codeBefore != string.Empty)
				AddError(Code34110Invalid, "34110");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			// The next record may be another 34110, a 34120, or one of the three records that
			// close the group, but not the end of the file.
			if (codeAfter != "34110" && codeAfter != "34120" && codeAfter != "34130" && codeAfter != "34140" && codeAfter != "34150")
				AddError("Código de registro '34110' inválido. Está faltando o registro '34110' ou '34120' ou '34130' ou '34140' ou '34150' após o registro '34110'.", "34110");
		}

		/// <summary>
		/// Accepts 34110 or 34120 before it. Its successor must be 34120 or one of 34130, 34140 or
		/// 34150.
		/// </summary>
		private void Verify34120(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "34110" && codeBefore != "34120" && codeBefore != string.Empty)
				AddError(Code34120Invalid, "34120");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "34120" && codeAfter != "34130" && codeAfter != "34140" && codeAfter != "34150")
				AddError("Código de registro '34120' inválido. Está faltando o registro '34120' ou '34130' ou '34140' ou '34150' após o registro '34120'.", "34120");
		}

		/// <summary>
		/// Ends a payment group. Allowing 34100 next starts another group under the same 34000, and
		/// allowing 50000 moves on to the 50000-series records.
		/// </summary>
		private void Verify34130(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "34110" && codeBefore != "34120" && codeBefore != string.Empty)
				AddError(Code34130Invalid, "34130");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50000" && codeAfter != "34100" && codeAfter != string.Empty)
				AddError("Código de registro '34130' inválido. Está faltando o registro '34100' ou '50000' após o registro '34130'.", "34130");
		}

		/// <summary>
		/// Ends a payment group like 34130, but its successor test accepts only 34100 or the end of
		/// the file.
		/// </summary>
		private void Verify34140(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "34110" && codeBefore != "34120" && codeBefore != string.Empty)
				AddError(Code34140Invalid, "34140");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "34100" && codeAfter != string.Empty)
				AddError("Código de registro '34140' inválido. Está faltando o registro '34100' após o registro '34140'.", "34140");
		}

		/// <summary>
		/// Same predecessor and successor rules as 34140.
		/// </summary>
		private void Verify34150(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "34110" && codeBefore != "34120" && codeBefore != string.Empty)
				AddError(Code34150Invalid, "34150");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "34100" && codeAfter != string.Empty)
				AddError("Código de registro '34150' inválido. Está faltando o registro '34100' após o registro '34150'.", "34150");
		}

		/// <summary>
		/// Same predecessor and successor rules as 31000: 21000 or "" before, and 50000 or the end
		/// of the file after.
		/// </summary>
		private void Verify35000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "21000" && codeBefore != string.Empty)
				AddError(Code35000Invalid, "35000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50000" && codeAfter != string.Empty)
				AddError("Código de registro '35000' inválido. Está faltando o registro '20000' ou '50000' após o registro '35000'.", "35000");
		}

		/// <summary>
		/// Mirrors 34000 for the 36000 group. The successor must be 36100, so 36000 cannot end the
		/// file.
		/// </summary>
		private void Verify36000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "21000" && codeBefore != string.Empty)
				AddError(Code36000Invalid, "36000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "36100")
				AddError("Código de registro '36000' inválido. Está faltando o registro '36100' após o registro '36000'.", "36000");
		}

		/// <summary>
		/// Like 34100, a 36100 may restart after 36130, 36140 or 36150, which lets several groups
		/// follow one 36000.
		/// </summary>
		private void Verify36100(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "36000" && codeBefore != "36130" && codeBefore != "36140" && codeBefore != "36150" && codeBefore != string.Empty)
				AddError(Code36100Invalid, "36100");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "36100" && codeAfter != "36110")
				AddError("Código de registro '36100' inválido. Está faltando o registro '36100' ou '36110' após o registro '36100'.", "36100");
		}

		/// <summary>
		/// Mirrors Verify34110: repeats are allowed, and the end of the file is not an accepted
		/// successor.
		/// </summary>
		private void Verify36110(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "36100" && codeBefore != "36110" && codeBefore != string.Empty)
				AddError(Code36110Invalid, "36110");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "36110" && codeAfter != "36120" && codeAfter != "36130" && codeAfter != "36140" && codeAfter != "36150")
				AddError("Código de registro '36110' inválido. Está faltando o registro '36110' ou '36120' ou '36130' ou '36140' ou '36150' após o registro '36110'.", "36110");
		}

		/// <summary>
		/// Mirrors Verify34120 for the 36000 group.
		/// </summary>
		private void Verify36120(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "36110" && codeBefore != "36120" && codeBefore != string.Empty)
				AddError(Code36120Invalid, "36120");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "36120" && codeAfter != "36130" && codeAfter != "36140" && codeAfter != "36150")
				AddError("Código de registro '36120' inválido. Está faltando o registro '36120' ou '36130' ou '36140' ou '36150' após o registro '36120'.", "36120");
		}

		/// <summary>
		/// Mirrors Verify34130: the next record may be 50000, a new 36100, or the end of the file.
		/// </summary>
		private void Verify36130(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "36110" && codeBefore != "36120" && codeBefore != string.Empty)
				AddError(Code36130Invalid, "36130");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50000" && codeAfter != "36100" && codeAfter != string.Empty)
				AddError("Código de registro '36130' inválido. Está faltando o registro '36100' ou '50000' após o registro '36130'.", "36130");
		}

		/// <summary>
		/// Mirrors Verify34140: only 36100 or the end of the file may follow.
		/// </summary>
		private void Verify36140(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "36110" && codeBefore != "36120" && codeBefore != string.Empty)
				AddError(Code36140Invalid, "36140");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "36100" && codeAfter != string.Empty)
				AddError("Código de registro '36140' inválido. Está faltando o registro '36100' após o registro '36140'.", "36140");
		}

		/// <summary>
		/// Mirrors Verify34150 for the 36000 group.
		/// </summary>
		private void Verify36150(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "36110" && codeBefore != "36120" && codeBefore != string.Empty)
				AddError(Code36150Invalid, "36150");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "36100" && codeAfter != string.Empty)
				AddError("Código de registro '36150' inválido. Está faltando o registro '36100' após o registro '36150'.", "36150");
		}

		/// <summary>
		/// The predecessor must be "" or one of the six codes passed to IsEqualsAny. The successor
		/// must be 50100 or 50150, so 50000 cannot be the last line.
		/// </summary>
		private void Verify50000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != string.Empty && !codeBefore.IsEqualsAny("30000", "31000", "32000", "32100", "33000", "33100"))
				AddError(Code50000Invalid, "50000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50100" && codeAfter != "50150")
				AddError("Código de registro '50000' inválido. Está faltando o registro '50100' ou '50150' após o registro '50000'.", "50000");
		}

		/// <summary>
		/// Accepts 50000, 50110 or a previous 50100 before it, so 50100 and 50110 records can
		/// alternate or repeat. For example, 50000, 50100, 50110, 50100, 50150 passes.
		/// </summary>
		private void Verify50100(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "50100" && codeBefore != "50110" && codeBefore != "50000" && codeBefore != string.Empty)
				AddError(Code50100Invalid, "50100");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50100" && codeAfter != "50110" && codeAfter != "50150" && codeAfter != "11000" && codeAfter != string.Empty)
				AddError("Código de registro '50100' inválido. Está faltando o registro '50100' ou '50110' ou '50150' ou 11000 após o registro '50100'.", "50100");
		}

		/// <summary>
		/// The predecessor test is strict: a 50110 must directly follow a 50100, and "" is not
		/// accepted here.
		/// </summary>
		private void Verify50110(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "50100")
				AddError(Code50110Invalid, "50110");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50100" && codeAfter != "50110" && codeAfter != "50150" && codeAfter != "11000" && codeAfter != string.Empty)
				AddError("Código de registro '50110' inválido. Está faltando o registro '50100' ou '50110' ou '50150' ou 11000 após o registro '50100'.", "50100");
		}

		/// <summary>
		/// Closes the 50000 series. Repeats are allowed, and the next record may be 110000, another
		/// 50150, or the end of the file.
		/// </summary>
		private void Verify50150(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "50000" && codeBefore != "50100" && codeBefore != "50110" && codeBefore != "50150" && codeBefore != string.Empty)
				AddError(Code50150Invalid, "50150");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			if (codeAfter != "50150" && codeAfter != "110000" && codeAfter != string.Empty)
				AddError("Código de registro '50150' inválido. Está faltando o registro '50150' ou '110000' após o registro '50150'.", "50150");
		}

		/// <summary>
		/// Applies two predecessor rules. The record directly before must be 30000 or 50150, and
		/// the last event code before this line must be 30000.
		/// </summary>
		private void Verify110000(string[] lineCodes)
		{
			int lineCodeBefore = (_lineNumber - 1);
			string codeBefore = (lineCodeBefore == -1 ? string.Empty : lineCodes[lineCodeBefore]);

			if (codeBefore != "30000" && codeBefore != "50150" && codeBefore != string.Empty)
				AddError(Code110000Invalid, "110000");

			// The codes are copied into a list so that GetRange can take the entries before the
			// current index.
			List<string> linesSave = new List<string>(lineCodes);

			// GetRange(0, _lineNumber) excludes the current line. Example: with the codes 20000,
			// 21000, 30000, 50000, 50150, 110000, the scan finds 30000 and passes. If no earlier
			// code starts with "3", lastCodeEvent is null and the check fails.
			string lastCodeEvent = linesSave.GetRange(0, _lineNumber).LastOrDefault(l => l != null && l.StartsWith("3"));
			if (lastCodeEvent != "30000")
				AddError($"Código de registro '11000' inválido. Enviado: '{lastCodeEvent}'. Está linha só pode ser inserida após um eventos de cancelamento.", "110000");

			var lineCodeAfter = (_lineNumber + 1);
			var codeAfter = (lineCodeAfter >= lineCodes.Length ? string.Empty : lineCodes[lineCodeAfter]);

			// The next record may only start a new 20000 block or be the end of the file.
			if (codeAfter != "20000" && codeAfter != string.Empty)
				AddError("Código de registro '110000' inválido. Está faltando o registro '20000' após o registro '110000'.", "110000");
		}

		/// <summary>
		/// Returns the type mapped to a record code, or null for codes with no entry.
		/// </summary>
		protected override Type ReturnLineType(string value)
		{
			// TryGetValue already leaves type at its default when the key is missing; the explicit
			// null assignment makes that result plain.
			if (!ClassTypes.TryGetValue(value, out var type))
				type = null;

			return type;
		}
	}
}
