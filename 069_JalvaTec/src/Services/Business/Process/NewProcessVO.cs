/*
 * Holds the data that one document-processing run carries, plus small records that pair call
 * arguments with an optional DAOMethod. NewProcessVO starts with placeholder values from
 * InitField, status NotProcessed, document status SendPendency and processor Registry. Callers
 * fill in the rest as the run proceeds, and Clone gives a shallow copy.
 */
using System;
using System.IO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

namespace JalvaTec.Services.Business.Process
{
	public class MethodInvocationItem
	{
		public object[] Parameters;

		/// <summary>
		/// params stores the argument array itself: an existing object[] is kept as that same
		/// array, while separate arguments are packed into a new one.
		/// </summary>
		public MethodInvocationItem(params object[] parameters)
		{
			Parameters = parameters;
		}
	}

	public class DAOMethodInvocationItem : MethodInvocationItem
	{
		public DAOMethod Method;

		/// <summary>
		/// The base receives an empty array and Parameters is then replaced by the given arguments.
		/// </summary>
		public DAOMethodInvocationItem(DAOMethod method, params object[] parameters) : base(new object[] {})
		{
			Method = method;
			Parameters = parameters;
		}
	}

	/// <summary>
	/// Data holder for new process
	/// </summary>
	public class NewProcessVO : ICloneable
	{
		/// <summary>
		/// The initializer assigns the field directly, so the setter's path stripping does not
		/// apply to this default.
		/// </summary>
		private string _inputFileName = InitField.iTextOpt;

		public NewProcessVO()
		{
			DocSearchProtocol = string.Empty;
			EventType = EventEnum.Unknown;
			EventID = InitField.iNumberOpt;
			ExtraDoc = string.Empty;
			ProcessorType = ProcessorEnum.Registry;
			EndDate = InitField.iDateOpt;
			StartDate = InitField.iDateOpt;
			DocumentStatus = LogDocumentStatusEnum.SendPendency;
			Status = NewProcessStatus.NotProcessed;
			DocumentKey = InitField.iTextOpt;
			ConnectionID = InitField.iNumberOpt;
			PrinterID = InitField.iNumberOpt;
			JobID = InitField.iNumberOpt;
			RegistryProcessID = InitField.iNumberOpt;
			ProcessID = InitField.iNumberOpt;
			ProcessDataID = InitField.iNumberOpt;
			LogDocId = InitField.iNumberOpt;
		}

		public string Tracking { get; set; }
		public string FileName { get; set; }
		public long LogDocId { get; set; }
		public long ProcessDataID { get; set; }
		public long ProcessID { get; set; }
		public long RegistryProcessID { get; set; }
		public int JobID { get; set; }
		public long PrinterID { get; set; }
		public int ConnectionID { get; set; }
		public string DocumentKey { get; set; }
		public string Document { get; set; }
		public string DocumentDeCompressed { get; set; }
		public string OriginalDocument { get; set; }
		public string AutXml { get; set; }
		public NewProcessStatus Status { get; set; }
		public LogDocumentStatusEnum DocumentStatus { get; set; }

		public string InputFileName
		{
			get { return _inputFileName; }
			// Only the file-name part is kept, e.g. in\batch\a.xml is stored as a.xml; null stays
			// null.
			set { _inputFileName = Path.GetFileName(value); }
		}
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public ProcessorEnum ProcessorType { get; set; }
		public string ExtraDoc { get; set; }
		public LogDocumentVO LogDoc { get; set; }
		public long EventID { get; set; }
		public EventEnum EventType { get; set; }
		public short EventSequentialNumber { get; set; }
		public string DocSearchProtocol { get; set; }

		public object Clone()
		{
			// Shallow copy: reference members such as LogDoc are shared with the original, while
			// strings and value fields can be reassigned independently.
			return MemberwiseClone();
		}
	}
}
