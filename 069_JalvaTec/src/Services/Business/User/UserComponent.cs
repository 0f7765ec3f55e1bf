/*
 * Base for users, groups and profiles, holding name, email, id, kind and configuration. ID starts
 * at -1 and Config at a new UserConfigVO. Clone makes a memberwise copy that shares Config.
 */
using System;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.Services.Business.User
{
	[Serializable]
	public abstract class UserComponent : ICloneable
	{
		public UserComponent()
		{
			Config = new UserConfigVO();
			ID = -1;
		}

		public string Name { get; set; }
		public string Email { get; set; }
		public int ID { get; set; }
		public string IDEncrypted { get; set; }
		public UserComponentKindEnum Kind { get; set; }
		public UserConfigVO Config { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
		
		public bool IsAdmin { get; set; }
		
		public bool IsMaster { get; set; }
	}
}
