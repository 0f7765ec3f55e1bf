/*
 * Holds one print job's identifiers, block-printing flags and statuses and its output connection;
 * the only logic, IsPrintBlocked, reads PrintStatus alone.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System;

namespace JalvaTec.eForms.VO.Job
{
	public class BlockPrintJobVO
	{
		public BlockPrintJobVO()
		{
		}

		public Int64 ExecutorId { get; set; }

		public Int64 EventExecutorId { get; set; }

		/// <summary>
		/// Tipo de job
		/// </summary>
		public TorrelioJobType JobType { get; set; }

		public Int32 JobId { get; set; }

		public String JobName { get; set; }

		public Boolean BlockPrintFSDA { get; set; }

		public BlockPrintStatusEnum PrintStatus { get; set; }

		public BlockPrintAlertStatusEnum BlockPrintFSDAAlert { get; set; }

        public OutputConnectionVO OutputConnection { get; set; }

        /// <summary>
        /// Returns true only when PrintStatus equals PrintBlocked; BlockPrintFSDA and
        /// BlockPrintFSDAAlert are not consulted.
        /// </summary>
        public Boolean IsPrintBlocked()
		{
			return this.PrintStatus == BlockPrintStatusEnum.PrintBlocked;
		}
	}
}
