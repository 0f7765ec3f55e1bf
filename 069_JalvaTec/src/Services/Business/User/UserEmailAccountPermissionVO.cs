/*
 * Links one UserComponent to an email account with a Denied flag that starts false; both
 * references stay null until they are set.
 */
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Services.Business.User
{
	public class UserEmailAccountPermissionVO
	{
		private UserComponent _user;
		private EmailAccountVO _emailAccount;
		private bool _denied = false;

		public UserComponent User
		{
			get { return _user; }
			set { _user = value; }
		}

		public EmailAccountVO EmailAccount
		{
			get { return _emailAccount; }
			set { _emailAccount = value; }
		}

		public bool Denied
		{
			get { return _denied; }
			set { _denied = value; }
		}
	}
}
