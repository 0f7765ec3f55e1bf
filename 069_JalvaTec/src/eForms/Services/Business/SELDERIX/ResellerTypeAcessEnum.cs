/*
 * Explicit values run from 0 to 2, so a field left at its default reads as FirstAcess.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
	public enum ResellerTypeAcessEnum
	{
		FirstAcess = 0,

		ChangePassword = 1,

		ForgetPassword = 2
	}
}
