/*
 * Lists the outcomes an operation can report; Success is zero and the others count upward.
 */
namespace JalvaTec.eForms.ColdWebService
{
	public enum OperationStatusEnum
	{
		Success = 0,
		Error,
		DataBaseConnectionError,
		FileCreated
	}
}
