using System;
using System.Collections.Generic;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.Services.Business.User
{
	/// <summary>
	/// [Serializable] requires every field type, including the DTO lists and the inherited
	/// UserConfigVO, to be serializable too, or serialization fails at run time.
	/// </summary>
	[Serializable]
	public class EndUserVO : UserComponent
	{
		/// <summary>
		/// Password
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Password confirmation
		/// </summary>
		public string PasswdConf { get; set; }

		/// <summary>
		/// Change password flag
		/// </summary>
		public bool ChangePwd { get; set; }

		/// <summary>
		/// Indicates the default tab for the monitor
		/// </summary>
		public TabMonitor TabMonitor { get; set; }

		/// <summary>
		/// Registers the user's department.
		/// </summary>
		public int DepartmentId { get; set; }

		/// <summary>
		/// Define the printer to use for printings
		/// </summary>
		public int PrinterId { get; set; }

		/// <summary>
		/// Current user monitor permissions
		/// </summary>
		public List<UserMonitorPermissionDTO> MonitorPermissions { get; set; }

		/// <summary>
		/// User cold profiles
		/// </summary>
		public List<UserColdProfileDTO> ColdProfiles { get; set; }

		/// <summary>
		/// Users start as master, and both lists start empty rather than null.
		/// </summary>
		public EndUserVO()
		{
			IsMaster = true;
			TabMonitor = TabMonitor.ProcessedDocuments;

			Kind = UserComponentKindEnum.User;

			MonitorPermissions = new List<UserMonitorPermissionDTO>();
			ColdProfiles = new List<UserColdProfileDTO>();
		}
	}
}
