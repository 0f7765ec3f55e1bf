/*
 * Declares the user-service contract. It covers user and group lookups and maintenance, monitor,
 * cold, NFe and email-account permissions, password checks and paged user listings. Results come
 * back either as raw DataSets or as typed lists of value objects. Several queries have an overload
 * that also takes a list of group ids. Ids are mostly int, with a few long ones for users and
 * jobs.
 */
using System.Collections.Generic;
using System.Linq;

using System.Data;


using JalvaTec.eForms.Util;

using System.Collections;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.Services.Business.User
{
    public interface IUserService : JalvaTec.Core.Service.IBusinessService
    {
        void CheckUser(UserComponent user, string oldPassword, bool oldChangePwd);
        void InsertUser(UserComponent user);
        DataSet FindAll();
        DataSet FindAllGroups();
        DataSet FindAllEndUsers();
        void UpdateUser(UserComponent user);
        /// <summary>
        /// This overload takes the user's cold profiles as a UserColdProfileDTO list in addition to
        /// the UserComponent itself.
        /// </summary>
        void UpdateUser(UserComponent user, List<UserColdProfileDTO> userColdProfiles);
        UserComponent FindUser(int userID);
        void DeleteUser(int userID);

        void LoadGroupUsers(UserGroupVO group);

        DataSet FindUserMonitorJobs(int userID);

        List<UserMonitorPermissionDTO> FindUserMonitorPermissions(int userID);

        List<UserColdProfileDTO> FindUserColdProfiles(int userID);

        DataSet FindUserMonitorJobsAllowed(int userID);

        DataSet FindUserMonitorJobs(List<int> jobIdList);

        DataSet FindAllMonitorJobs();

        List<ColdPermission> FindUserColdPermissions(int userID, int connectionID);
        /// <summary>
        /// Same lookup as the overload above, with a list of group ids passed next to the user id
        /// for the same connection.
        /// </summary>
        List<ColdPermission> FindUserColdPermissions(int userID, List<int> groupIds, int connectionID);

        DataSet FindGroupUsers(int groupID);

        List<UserGroupVO> FindUserGroups(int userID);
        List<UserGroupVO> FindUserGroups(List<int> groupIds);

        DataSet FindConnectionColdPermissions(int coldConnectionID);
        void InsertColdPermission(ColdPermission coldPermission);
        void DeleteConnectionColdPermissions(int coldConnectionID);

        //Finds permissions by users for a given job
        DataSet FindJobNFePermissions(int jobID);

        void InsertNFeMonitorPermission(NFeMonitorPermission monitorPermission);

        //copy all job permissions from jobIdFrom to jobIdTo
        void ClonePermissions(long jobIdFrom, long jobIdTo);

        void DeleteJobMonitoringPermissions(int jobID);

        void InsertUserEmailAccountPermission(UserEmailAccountPermissionVO permission);

        void DeleteUserEmailAccountPermissions(int accountId);

        UserComponent FindByName(string name);

        UserGroupVO FindGroupByName(string name);

        EndUserVO CheckUserPassword(string name, string password);

        void UpdateUserPwd(EndUserVO user);

        DataSet FindUserEmailAccountPermissions(int accountId);
        /// <summary>
        /// The two overloads differ in id type: this one takes a long user id, and the next takes
        /// an int user id plus group ids.
        /// </summary>
        DataSet FindUserEmailAccounts(long userId);
        DataSet FindUserEmailAccounts(int userId, List<int> groupIds);

        /// <summary>
        /// Takes the same user id and group ids as the group-aware FindUserEmailAccounts overload
        /// but returns an int count instead of a DataSet.
        /// </summary>
        int CountUserEmailAccounts(int userId, List<int> groupIds);

        DataSet FindUsersByColdConnection(int ConnectionID);

        DataSet FindUserPermissions(int userID, int ConnectionID, string field);
        void DeleteUserPermissionsRestrictions(int userId);
        void SavePermissions(List<ColdPermissionDTO> updateList);
        DataSet FindUsersNotInPermissions(int connectionID, string fieldName, List<string> userIdsToExclude);

        bool UserExists(string username);
        /// <summary>
        /// Both count methods take page and pageSize like the paging queries below, and the DC
        /// variants add a list of group ids.
        /// </summary>
        int FindAllUserCount(string userName, int page, int pageSize);
        int FindAllUserCountDC(string userName, int page, int pageSize, List<int> groups);
        /// <summary>
        /// The paged listings return EndUserVO lists and, unlike the count methods, also take a
        /// sorting string.
        /// </summary>
        List<EndUserVO> FindAllUserPaging(string userName, string sorting, int page, int pageSize);
        List<EndUserVO> FindAllUserPagingDC(string userName, string sorting, int page, int pageSize, List<int> groups);

        /// <summary>
        /// Retorna os grupos ai encontrados no AD que tem permissão do eforms.
        /// </summary>
        /// <param name="adGroups">Lista com os grupos do AD.</param>
        /// <returns></returns>
        List<UserGroupVO> FindADMatchingGroups(List<string> adGroups);

        /// <summary>
        /// Accepts any IEnumerable of group ids and returns a List&lt;int&gt;.
        /// </summary>
        List<int> GroupListHasAnyJobPermission(IEnumerable<int> groupIdList);

        List<UserProfileVO> GetUserProfileList();
        bool ExistsProfiles();
        List<ColdPermission> FindColdPermissionsForActions(int userId, List<int> coldConnectionsId);
        List<UserComponent> FindAllUsersAndGroup();
        /// <summary>
        /// Looks up by a string certificate id and returns user ids as long, unlike the int userID
        /// parameters of most members here.
        /// </summary>
        List<long> GetPermissionedUserIdsByCertId(string certId);
    }
}
