using JalvaTec.Validation.NSpec;
using JalvaTec.eFormsMessages;
using JalvaTec.eFormsMessages.DocMessages;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Util;
using log4net;
using TORRELIO.eForms.License;
using JalvaTec.Services.Business.ERPIntegration;
using JalvaTec.Services.Business.Invocation;
using JalvaTec.Services.Business.Parameter;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Validation.VO;
using System;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Nfe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.Validation;
using JalvaTec.eForms.EntryDocuments.ERP.Util.XMLObjectsMap;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.Validation.NSpec.Rule;
using JalvaTec.eForms.Services.Business;
using JalvaTec.Services.Util.Tag;
using JalvaTec.Util;
using JalvaTec.Services.Business.ProcessedEntry;
using JalvaTec.eForms.Services.XmlData;
using JalvaTec.eForms.Services.Services;
using Microsoft.SqlServer.Server;
using JalvaTec.eForms.SEFAZ.WebReferences.Models;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.EntryDocuments.ERP.Util.Exception;
using JalvaTec.eForms.PowerBIReport.SmartReport;
using JalvaTec.Services.Util.Enum;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Remoting;
using JalvaTec.eForms.Services.Manager;
using JalvaTec.eForms.EntryDocuments.ERPIntegration.Util;
using JalvaTec.eForms.PowerBIReport.Impl;
using CustomValidationContainer = JalvaTec.eForms.Services.Business.CustomValidation.CustomValidationContainer;

namespace JalvaTec.eForms.Services.Business.Processor.Impl {
	/// <summary>
	/// The derived properties read fixed positions of DocumentKey, so it must be set and at least
	/// 35 characters long. A null key throws NullReferenceException and a shorter key throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public class AutomaticEventVO {
		public long Id { get; set; }
		public int JobId { get; set; }
		public string Nprot { get; set; }
		public string DocumentKey { get; set; }
		/// <summary>
		/// Index 34 is the 35th character of the key.
		/// </summary>
		public string TpEmis { get => DocumentKey.Substring(34, 1); }
		/// <summary>
		/// Compares the two characters at indexes 20 and 21 with "55".
		/// </summary>
		public bool NFe { get => (DocumentKey.Substring(20, 2) == "55"); }
		/// <summary>
		/// The first two characters are parsed as a number, so a key starting "35" gives 35.
		/// Non-digits throw FormatException.
		/// </summary>
		public int Uf { get => Int32.Parse(DocumentKey.Substring(0, 2)); }
		/// <summary>
		/// New instances start as Error until a status is assigned.
		/// </summary>
		public AutomaticEventStatusEnum EventStatus { get; set; } = AutomaticEventStatusEnum.Error;
		public DateTime NextTry { get; set; }
		public int TryCount { get; set; }
		public string Cstat { get; set; }
		public string ReturnMessage { get; set; }
	}
}
