using System;

namespace JalvaTec.Services.Business.NFeSend
{
	/// <summary>
	/// Enum that represents the process kind.
	/// </summary>
	internal enum NFeSendProcessKindEnum: int
	{
		/// <summary>
		/// Normal process.
		/// </summary>
		Normal,
		/// <summary>
		/// Normal process, when the document is from SAP.
		/// </summary>
		NormalInsertedInALot,
		/// <summary>
		/// Contingency process.
		/// </summary>
		Contingency,
		/// <summary>
		/// SVC process.
		/// </summary>
		SVC,
		/// <summary>
		/// SVC process, when the document is from SAP.
		/// </summary>
		SVCInsertedInALot
	}
}
