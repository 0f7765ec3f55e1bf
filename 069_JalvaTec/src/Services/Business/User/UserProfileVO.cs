/*
 * A UserComponent whose only addition is setting Kind to Profile.
 */
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.Services.Business.User
{
	public class UserProfileVO : UserComponent
	{
		/// <summary>
		/// Construtor
		/// </summary>
		public UserProfileVO()
		{
			Kind = UserComponentKindEnum.Profile;
		}
	}
}
