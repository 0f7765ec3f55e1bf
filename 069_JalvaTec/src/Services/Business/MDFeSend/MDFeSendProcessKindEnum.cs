using System;

namespace JalvaTec.Services.Business.MDFeSend
{
	/// <summary>
	/// Enum that represents the process kind.
	/// </summary>
	internal enum MDFeSendProcessKindEnum: int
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
		Contingency
	}
}
