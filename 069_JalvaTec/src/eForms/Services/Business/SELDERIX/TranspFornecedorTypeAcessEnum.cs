/*
 * Same names and values as ResellerTypeAcessEnum, but a separate type, so converting between them
 * needs a cast.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
	public enum TranspFornecedorTypeAcessEnum
	{
		FirstAcess = 0,

		ChangePassword = 1,

		ForgetPassword = 2
	}
}
