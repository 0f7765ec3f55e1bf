/*
 * A UserComponent of kind Group whose GroupComponents list starts empty and can hold any
 * UserComponent, including other groups.
 */
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.Services.Business.User
{
	public class UserGroupVO : UserComponent
	{
		public List<UserComponent> GroupComponents
		{
			get { return _groupComponents; }
			set { _groupComponents = value; }
		}
		private List<UserComponent> _groupComponents = new List<UserComponent>();


		public UserGroupVO()
		{
			Kind = UserComponentKindEnum.Group;
		}
	}
}
