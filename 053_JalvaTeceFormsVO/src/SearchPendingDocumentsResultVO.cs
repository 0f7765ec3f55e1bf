/*
 * Flat result row pairing a job id and name with one logged document's key, emission date and
 * process id.
 */
using System;

namespace JalvaTec.eForms.VO
{
	/// <summary>
	/// Defines businness entity VO
	/// </summary>
	public class SearchPendingDocumentsResultVO
	{
		public long JobId { get; set; }

		public string JobName { get; set; }

		public long LogDocId { get; set; }

		public string DocumentKey { get; set; }

		public DateTime EmissionDate { get; set; }

		public long ProcessId { get; set; }
	}
}
