/*
 * Plain data holder for one control record tied to a logged document through LogDocId; callers set
 * every property and it holds no logic.
 */
using System;

namespace JalvaTec.eForms.VO.MDFeControl
{
	public class MDFeControlVO
	{
		public long Id { get; set; }

		public long LogDocId { get; set; }

		public DateTime EmissionDate { get; set; }

		public string CnpjEmit { get; set; }

		public short TpEmit { get; set; }

		public string UfOrig { get; set; }

		public string UfDest { get; set; }

		public string PlateNumber { get; set; }

		public short TotalRoutes { get; set; }
	}
}
