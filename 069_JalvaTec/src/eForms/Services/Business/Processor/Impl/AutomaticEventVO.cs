/*
 * Holds one automatic-event record: job, protocol, document key, status, retry timing, and the
 * last returned status code and message. TpEmis, NFe and Uf are computed from fixed positions of
 * DocumentKey on each read. The key must therefore be non-null and at least 35 characters long, or
 * these getters throw.
 */
using JalvaTec.eFormsMessages;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Util;
using log4net;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using System;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.Validation;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.Services.Business;
using JalvaTec.Util;
using Microsoft.SqlServer.Server;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.Core;

namespace JalvaTec.eForms.Services.Business.Processor.Impl {
	public class AutomaticEventVO {
		public long Id { get; set; }
		public int JobId { get; set; }
		public string Nprot { get; set; }
		public string DocumentKey { get; set; }
		public string TpEmis { get => DocumentKey.Substring(34, 1); }
		/// <summary>
		/// True when characters 20 and 21 of the key equal "55".
		/// </summary>
		public bool NFe { get => (DocumentKey.Substring(20, 2) == "55"); }
		/// <summary>
		/// Parses the first two characters as the UF; a non-numeric prefix makes the getter throw
		/// FormatException.
		/// </summary>
		public int Uf { get => Int32.Parse(DocumentKey.Substring(0, 2)); }
		/// <summary>
		/// A new record starts in the Error status until it is set otherwise.
		/// </summary>
		public AutomaticEventStatusEnum EventStatus { get; set; } = AutomaticEventStatusEnum.Error;
		public DateTime NextTry { get; set; }
		public int TryCount { get; set; }
		public string Cstat { get; set; }
		public string ReturnMessage { get; set; }
	}
}
