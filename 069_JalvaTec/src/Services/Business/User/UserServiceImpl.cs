using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.DAO;

namespace JalvaTec.Services.Business.User
{
    /// <summary>
    /// Users, groups and profiles of the console, eMonitor and eColdWeb (ServiceConst.User) over
    /// the user DAO: reads on their own connection, writes in one transaction per call, as the other
    /// services of this layer do.
    /// </summary>
    public class UserServiceImpl : IUserService, IBusinessService
    {
        private static T Read<T>(Func<IUserDAO, T> read)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                return read((IUserDAO)provider.GetDAO(DAOConst.UserDAO, cnn));
            }
        }

        private static void Write(Action<IUserDAO> write)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                IDbTransaction tran = provider.BeginTransaction(cnn);
                try
                {
                    write((IUserDAO)provider.GetDAO(DAOConst.UserDAO, cnn, tran));
                    provider.CommitTransaction(tran);
                }
                catch
                {
                    provider.RollbackTransaction(tran);
                    throw;
                }
            }
        }

        /// <summary>
        /// Throws BusinessException at the first broken rule: a name is required and belongs to one
        /// user, group or profile only; a user's new password must be given and confirmed.
        /// </summary>
        public void CheckUser(UserComponent user, string oldPassword, bool oldChangePwd)
        {
            if (string.IsNullOrWhiteSpace(user.Name))
                throw new BusinessException("O nome deve ser preenchido");

            UserComponent sameName = FindByName(user.Name);
            if (sameName != null && sameName.ID != user.ID)
                throw new BusinessException("Já existe um usuário, grupo ou perfil com este nome");

            if (user.Kind == UserComponentKindEnum.User)
            {
                EndUserVO endUser = (EndUserVO)user;
                if (string.IsNullOrEmpty(endUser.Password))
                    throw new BusinessException("A senha deve ser preenchida");
                if (endUser.Password != oldPassword && endUser.Password != endUser.PasswdConf)
                    throw new BusinessException("A senha e a confirmação não conferem");
            }
        }

        public void InsertUser(UserComponent user) => Write(dao => dao.InsertUser(user));

        public DataSet FindAll() => Read(dao => dao.FindAll());

        public DataSet FindAllGroups() => Read(dao => dao.FindAllGroups());

        public DataSet FindAllEndUsers() => Read(dao => dao.FindAllEndUsers());

        public List<UserComponent> FindAllUsersAndGroup() => Read(dao => dao.FindAllUsersAndGroup());

        public void UpdateUser(UserComponent user) => Write(dao => dao.UpdateUser(user));

        /// <summary>
        /// Saves the user and replaces its Cold profiles: the connections it no longer has are
        /// removed, known ones updated and new ones inserted.
        /// </summary>
        public void UpdateUser(UserComponent user, List<UserColdProfileDTO> userColdProfiles)
        {
            Write(dao =>
            {
                dao.UpdateUser(user);
                dao.DeleteColdConnectionOfUser(userColdProfiles);
                dao.UpdateColdProfiles(userColdProfiles.FindAll(p => !p.IsNewColdProfile));
                dao.InsertColdProfiles(userColdProfiles.FindAll(p => p.IsNewColdProfile));
            });
        }

        public UserComponent FindUser(int userID) => Read(dao => dao.FindUser(userID));

        public void DeleteUser(int userID) => Write(dao => dao.DeleteUser(userID));

        public void LoadGroupUsers(UserGroupVO group) => Read<object>(dao => { dao.LoadGroupUsers(group); return null; });

        public DataSet FindUserMonitorJobs(int userID) => Read(dao => dao.FindUserMonitorJobs(userID));

        public List<UserMonitorPermissionDTO> FindUserMonitorPermissions(int userID) => Read(dao => dao.FindUserMonitorPermissions(userID));

        public List<UserColdProfileDTO> FindUserColdProfiles(int userID) => Read(dao => dao.FindUserColdProfiles(userID));

        public DataSet FindUserMonitorJobsAllowed(int userID) => Read(dao => dao.FindUserMonitorJobsAllowed(userID));

        public DataSet FindUserMonitorJobs(List<int> jobIdList) => Read(dao => dao.FindUserMonitorJobs(jobIdList));

        public DataSet FindAllMonitorJobs() => Read(dao => dao.FindAllMonitorJobs());

        public List<ColdPermission> FindUserColdPermissions(int userID, int connectionID) => Read(dao => dao.FindUserColdPermissions(userID, connectionID));

        public List<ColdPermission> FindUserColdPermissions(int userID, List<int> groupIds, int connectionID) => Read(dao => dao.FindUserColdPermissions(userID, groupIds, connectionID));

        public DataSet FindGroupUsers(int groupID) => Read(dao => dao.FindGroupUsers(groupID));

        public List<UserGroupVO> FindUserGroups(int userID) => Read(dao => dao.FindUserGroups(userID));

        public List<UserGroupVO> FindUserGroups(List<int> groupIds) => Read(dao => dao.FindUserGroups(groupIds));

        public DataSet FindConnectionColdPermissions(int coldConnectionID) => Read(dao => dao.FindConnectionColdPermissions(coldConnectionID));

        /// <summary>
        /// One TBCOLDPERMISSION row per allowed value and one, denied, per denied value.
        /// </summary>
        public void InsertColdPermission(ColdPermission coldPermission)
        {
            Write(dao =>
            {
                foreach (string value in coldPermission.AllowedValues)
                    dao.InsertColdPermission(coldPermission, value, false);
                foreach (string value in coldPermission.DeniedValues)
                    dao.InsertColdPermission(coldPermission, value, true);
            });
        }

        public void DeleteConnectionColdPermissions(int coldConnectionID) => Write(dao => dao.DeleteConnectionColdPermissions(coldConnectionID));

        public DataSet FindJobNFePermissions(int jobID) => Read(dao => dao.FindJobNFePermissions(jobID));

        public void InsertNFeMonitorPermission(NFeMonitorPermission monitorPermission) => Write(dao => dao.InsertNFeMonitorPermission(monitorPermission));

        /// <summary>
        /// Gives the job jobIdTo the monitor permissions (users, denials, profiles) jobIdFrom has.
        /// </summary>
        public void ClonePermissions(long jobIdFrom, long jobIdTo)
        {
            Write(dao =>
            {
                foreach (DataRow row in dao.FindJobNFePermissions((int)jobIdFrom).Tables[0].Rows)
                {
                    dao.InsertNFeMonitorPermission(new NFeMonitorPermission
                    {
                        UserComponent = new EndUserVO { ID = Convert.ToInt32(row["USERID"]) },
                        TorrelioJobID = (int)jobIdTo,
                        Denied = Convert.ToInt32(row["DENIED"]) == 1,
                        Profile = row.IsNull("PROFILEID") ? null : new UserProfileVO { ID = Convert.ToInt32(row["PROFILEID"]) }
                    });
                }
            });
        }

        public void DeleteJobMonitoringPermissions(int jobID) => Write(dao => dao.DeleteJobMonitoringPermissions(jobID));

        public void InsertUserEmailAccountPermission(UserEmailAccountPermissionVO permission) => Write(dao => dao.InsertUserEmailAccountPermission(permission));

        public void DeleteUserEmailAccountPermissions(int accountId) => Write(dao => dao.DeleteUserEmailAccountPermissions(accountId));

        public UserComponent FindByName(string name) => Read(dao => dao.FindByName(name));

        public UserGroupVO FindGroupByName(string name) => Read(dao => dao.FindGroupByName(name));

        /// <summary>
        /// Sign-in of a local user: the user of that name (any case) when the password matches,
        /// else null. The DAO hands the stored password back decrypted.
        /// </summary>
        public EndUserVO CheckUserPassword(string name, string password)
        {
            EndUserVO user = FindByName(name) as EndUserVO;
            if (user == null || user.Password != password)
                return null;
            return user;
        }

        public void UpdateUserPwd(EndUserVO user) => Write(dao => dao.UpdateUserPwd(user));

        public DataSet FindUserEmailAccountPermissions(int accountId) => Read(dao => dao.FindUserEmailAccountPermissions(accountId));

        public DataSet FindUserEmailAccounts(long userId) => Read(dao => dao.FindUserEmailAccounts(userId));

        public DataSet FindUserEmailAccounts(int userId, List<int> groupIds) => Read(dao => dao.FindUserEmailAccounts(userId, groupIds));

        public int CountUserEmailAccounts(int userId, List<int> groupIds) => Read(dao => dao.CountUserEmailAccounts(userId, groupIds));

        public DataSet FindUsersByColdConnection(int ConnectionID) => Read(dao => dao.FindUsersByColdConnection(ConnectionID));

        public DataSet FindUserPermissions(int userID, int ConnectionID, string field) => Read(dao => dao.FindUserPermissions(userID, ConnectionID, field));

        public void DeleteUserPermissionsRestrictions(int userId) => Write(dao => dao.DeleteUserPermissionsRestrictions(userId));

        public void SavePermissions(List<ColdPermissionDTO> updateList) => Write(dao => dao.SavePermissions(updateList));

        public DataSet FindUsersNotInPermissions(int connectionID, string fieldName, List<string> userIdsToExclude) => Read(dao => dao.FindUsersNotInPermissions(connectionID, fieldName, userIdsToExclude));

        public bool UserExists(string username) => Read(dao => dao.UserExists(username));

        public int FindAllUserCount(string userName, int page, int pageSize) => Read(dao => dao.FindAllUserCount(userName, page, pageSize));

        public int FindAllUserCountDC(string userName, int page, int pageSize, List<int> groups) => Read(dao => dao.FindAllUserCountDC(userName, page, pageSize, groups));

        public List<EndUserVO> FindAllUserPaging(string userName, string sorting, int page, int pageSize) => Read(dao => dao.FindAllUserPaging(userName, sorting, page, pageSize));

        public List<EndUserVO> FindAllUserPagingDC(string userName, string sorting, int page, int pageSize, List<int> groups) => Read(dao => dao.FindAllUserPagingDC(userName, sorting, page, pageSize, groups));

        public List<UserGroupVO> FindADMatchingGroups(List<string> adGroups) => Read(dao => dao.FindADMatchingGroups(adGroups));

        public List<int> GroupListHasAnyJobPermission(IEnumerable<int> groupIdList) => Read(dao => dao.GroupListHasAnyJobPermission(groupIdList));

        public List<UserProfileVO> GetUserProfileList() => Read(dao => dao.GetUserProfileList());

        public bool ExistsProfiles() => Read(dao => dao.ExistsProfiles());

        public List<ColdPermission> FindColdPermissionsForActions(int userId, List<int> coldConnectionsId) => Read(dao => dao.FindColdPermissionsForActions(userId, coldConnectionsId));

        public List<long> GetPermissionedUserIdsByCertId(string certId) => Read(dao => dao.GetPermissionedUserIdsByCertId(certId));
    }
}
