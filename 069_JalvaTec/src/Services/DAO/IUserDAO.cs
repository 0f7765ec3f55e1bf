/*
 * Declares internal data access for users, groups and their permissions. This covers cold
 * permissions and cold profiles per connection, monitor job and NFe monitor permissions, email
 * account permissions, password updates and paged user listings. Many reads return DataSet while
 * others return typed lists of VOs or DTOs, so callers handle both shapes. Most members key users
 * by an int id, but a few use long or string ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.User;

namespace JalvaTec.Services.DAO
{
	/// <summary>
	/// With no access modifier, this interface is internal to its assembly; it also inherits the
	/// IDatabaseDAO contract.
	/// </summary>
	interface IUserDAO : IDatabaseDAO
	{
		void InsertUser(UserComponent user);
		DataSet FindAll();
		DataSet FindAllGroups();
		DataSet FindAllEndUsers();
		List<UserComponent> FindAllUsersAndGroup();
		void UpdateUser(UserComponent user);
		UserComponent FindUser(int userID);
		void DeleteUser(int userID);
		void LoadGroupUsers(UserGroupVO group);
		void InsertColdPermission(ColdPermission coldPermission, String expression, bool denied);
		void DeleteConnectionColdPermissions(int coldConnectionID);
		/// <summary>
		/// FindUserMonitorJobs is overloaded on argument type: an int is read as a single user id,
		/// while a List&lt;int&gt; is read as job ids.
		/// </summary>
		DataSet FindUserMonitorJobs(int userID);
		List<UserMonitorPermissionDTO> FindUserMonitorPermissions(int userID);
		List<UserColdProfileDTO> FindUserColdProfiles(int userID);
		DataSet FindUserMonitorJobsAllowed(int userID);
		DataSet FindUserMonitorJobs(List<int> jobIdList);
		DataSet FindAllMonitorJobs();
		List<ColdPermission> FindUserColdPermissions(int userID, int connectionID);
		/// <summary>
		/// Adds groupIds, so permissions for a user and specific groups on one connection come back
		/// from a single call.
		/// </summary>
		List<ColdPermission> FindUserColdPermissions(int userID, List<int> groupIds, int connectionID);
		DataSet FindConnectionColdPermissions(int coldConnectionID);
		DataSet FindGroupUsers(int groupID);
		List<UserGroupVO> FindUserGroups(int userID);
		List<UserGroupVO> FindUserGroups(List<int> groupIds);
		DataSet FindJobNFePermissions(int jobID);
		void InsertNFeMonitorPermission(NFeMonitorPermission monitorPermission);
		void DeleteJobMonitoringPermissions(int jobID);
		
		UserComponent FindByName(String name);
		UserGroupVO FindGroupByName(String name);
		void UpdateUserPwd(EndUserVO user);
		void DeleteUserEmailAccountPermissions(int accountID);
		void InsertUserEmailAccountPermission(UserEmailAccountPermissionVO permission);
		DataSet FindUserEmailAccountPermissions(int accountID);
		/// <summary>
		/// This overload takes the user id as a long and no groups. The group overload below takes
		/// an int user id.
		/// </summary>
		DataSet FindUserEmailAccounts(long userId);
		DataSet FindUserEmailAccounts(int userId, List<int> groupIds);
		/// <summary>
		/// Has the same parameters as the group form of FindUserEmailAccounts, so both can be
		/// called with identical arguments.
		/// </summary>
		int CountUserEmailAccounts(int userId, List<int> groupIds);
		DataSet FindUsersByColdConnection(int ConnectionID);
		DataSet FindUserPermissions(int userID,int ConnectionID,string field);
		/// <summary>
		/// Deletar Restrições do usuário.
		/// </summary>
		void DeleteUserPermissionsRestrictions(int userId);
		/// <summary>
		/// Salvar Permissões do usuário.
		/// </summary>
		void SavePermissions(List<ColdPermissionDTO> updateList);
		/// <summary>
		/// userIdsToExclude holds ids as strings, unlike the int user ids taken elsewhere in this
		/// interface.
		/// </summary>
		DataSet FindUsersNotInPermissions(int connectionID, string fieldName, List<string> userIdsToExclude);
		bool UserExists(string username);

		/// <summary>
		/// Both counts take page and pageSize alongside the name filter. The paging methods add a
		/// sorting string, and the DC variants add a groups list.
		/// </summary>
		int FindAllUserCount(string userName, int page, int pageSize);
		int FindAllUserCountDC(string userName, int page,int pageSize,List<int> groups);
		List<EndUserVO> FindAllUserPaging(string userName, string sorting,int page, int pageSize);
		List<EndUserVO> FindAllUserPagingDC(string userName,string sorting, int page, int pageSize,List<int> groups);

		List<UserGroupVO> FindADMatchingGroups(List<string> adGroups);

		/// <summary>
		/// Returns a List&lt;int&gt; rather than a bool, and accepts any IEnumerable&lt;int&gt; of
		/// group ids.
		/// </summary>
		List<int> GroupListHasAnyJobPermission(IEnumerable<int> groupIdList);

		List<UserProfileVO> GetUserProfileList();

		void DeleteMonitorPermissions(int userId);
		void SaveMonitorPermissions(List<UserMonitorPermissionDTO> monitorPermissions);
		void UpdateColdProfiles(List<UserColdProfileDTO> coldProfiles);
		void InsertColdProfiles(List<UserColdProfileDTO> coldProfiles);
		bool ExistsProfiles();

		/// <summary>
		/// Retorna as restrições de acesso de um usuário(wildcards) para os campos de ações das colduras informadas.
		/// </summary>
		/// <param name="userId">ID do usuário</param>
		/// <param name="coldConnectionsId">ID's das colduras</param>
		List<ColdPermission> FindColdPermissionsForActions(int userId, List<int> coldConnectionsId);	
		void DeleteColdConnectionOfUser(List<UserColdProfileDTO> userColdProfiles);
		/// <summary>
		/// The certificate is identified by a string, and the matching users come back as long ids.
		/// </summary>
		List<long> GetPermissionedUserIdsByCertId(string certId);
	}
}
