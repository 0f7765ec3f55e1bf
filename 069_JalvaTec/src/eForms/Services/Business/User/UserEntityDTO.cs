/*
 * Builds user DTOs whose permission flags combine the user's own settings with those of the user's
 * groups. ColdUserEntityDTO and UserEntityDTO wrap an EndUserVO and forward Id, UserName and
 * Config to it, so ConnectorUser must be set before those members are used. Constructors given
 * group VOs walk each group's Config.Fields by reflection and merge it into the user's: true
 * booleans are copied, missing list items added and nested non-System objects merged recursively.
 * The last two classes are plain holders for a user's Cold profile and a user's job permission.
 */
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business.User;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JalvaTec.eForms.Services.Business.User
{
    public class ColdUserEntityDTO
    {
        /// <summary>
        /// Reads and writes go straight to ConnectorUser, so they throw NullReferenceException if
        /// ConnectorUser is null, as after construction from a null EndUserVO.
        /// </summary>
        public int Id { get => ConnectorUser.ID; set => ConnectorUser.ID = value; }
        public string UserName { get => ConnectorUser.Name; set => ConnectorUser.Name = value; }
        public string Domain { get; set; }
        public List<int> GroupIdList { get; set; }
        public List<int> ColdConnPermissionedIds { get; set; }
        public EndUserVO ConnectorUser { get; set; }

        public UserConfigVO Config { get => ConnectorUser.Config; set => ConnectorUser.Config = value; }
        public string GroupNames { get; set; }

        /// <summary>
        /// Referes to popup to change password on cold connector page.
        /// </summary>
        public bool AllowChangePassword { get; set; }

        public ColdUserEntityDTO()
        {
            ConnectorUser = new EndUserVO();
        }

        public ColdUserEntityDTO(string userName,
            List<int> groupIdList,
            List<int> coldConnPermissionedIds)
        {
            // ConnectorUser is created before UserName is assigned because the UserName setter
            // writes into it.
            ConnectorUser = new EndUserVO();
            GroupIdList = groupIdList;
            ColdConnPermissionedIds = coldConnPermissionedIds;
            UserName = userName;
        }

        /// <summary>
        /// Wraps the given user as is; no group merge happens and GroupIdList stays null.
        /// </summary>
        public ColdUserEntityDTO(EndUserVO connectorUser)
        {
            ConnectorUser = connectorUser;
        }

        /// <summary>
        /// Unlike the UserEntityDTO group constructors, GroupIdList comes from the caller rather
        /// than from the groups' IDs, and no flags are reset before merging.
        /// </summary>
        public ColdUserEntityDTO(string userName,
            List<int> groupIdList,
            List<int> coldConnPermissionedIds,
            List<UserGroupVO> connectorGroups)
        {
            ConnectorUser = new EndUserVO();
            GroupIdList = groupIdList;
            ColdConnPermissionedIds = coldConnPermissionedIds;
            UserName = userName;
            CreateGroupsPermissions(connectorGroups);
        }

        private void CreateGroupsPermissions(List<UserGroupVO> connectorGroups)
        {
            // Each group is merged in turn into the same Fields object, so the result is an OR of
            // the flags and a union of list items across all groups; a null list throws
            // NullReferenceException.
            foreach (var groupItem in connectorGroups)
            {
                this.CheckBooleanPermissions(ConnectorUser.Config.Fields, groupItem.Config.Fields);
            }
        }

        /// <summary>
        /// Para configurações booleanas: se uma das configs de grupo do usuário tiver como verdadeira, atribui ao usuário como verdadeiro.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destObject"></param>
        /// <param name="sourceObject"></param>
        private void CheckBooleanPermissions<T>(T destObject, T sourceObject)
        {
            // Walks the public properties of the source's runtime type and looks each one up by
            // name on the destination, which in recursive calls is typed only as object.
            foreach (var item in sourceObject.GetType().GetProperties())
            {
                var propertyName = item.Name;
                var propertyValue = item.GetValue(sourceObject, null);

                // The string test comes first because string implements IEnumerable<char> and
                // would otherwise be treated as a list and fail the IList cast.
                if (item.PropertyType != typeof(string) && IsPropertyACollection(item))
                {
                    // Both values are cast to IList, which throws InvalidCastException for a
                    // collection that does not implement it; a null source list, or a null
                    // destination list when the source has items, throws NullReferenceException.
                    IList sourceList = (IList)item.GetValue(sourceObject, null);
                    IList destList = (IList)destObject.GetType().GetProperty(propertyName).GetValue(destObject, null);
                    foreach (var listItem in sourceList)
                    {
                        // Adds only items not already present, matched by Equals; for example
                        // destination [1, 2] merged with source [2, 3] becomes [1, 2, 3].
                        if (!destList.Contains(listItem))
                            destList.Add(listItem);
                    }

                }
                else if (item.PropertyType.IsClass && !item.PropertyType.FullName.StartsWith("System."))
                {
                    // Recurses into nested objects of non-System class types; a null nested value
                    // on the source side throws NullReferenceException at GetType. Strings pass
                    // IsClass but are skipped here as System types.
                    this.CheckBooleanPermissions(destObject.GetType().GetProperty(propertyName).GetValue(destObject, null), sourceObject.GetType().GetProperty(propertyName).GetValue(sourceObject, null));
                }
                else if (item.PropertyType == typeof(bool) && (bool)propertyValue)
                {
                    // Only true values are written, so a false in a later group never clears an
                    // earlier true; for example user false, group A false, group B true gives
                    // true. Nullable bools, numbers and enums are left untouched.
                    destObject.GetType().GetProperty(propertyName).SetValue(destObject, propertyValue, null);
                }
            }
        }

        private bool IsPropertyACollection(PropertyInfo property)
        {
            // Matches any type implementing IEnumerable<T> for some T, found by the generic
            // definition's full name.
            return property.PropertyType.GetInterface(typeof(IEnumerable<>).FullName) != null;
        }
    }

    public class UserEntityDTO
    {
        /// <summary>
        /// Like ColdUserEntityDTO, forwards these members to ConnectorUser and needs it non-null.
        /// </summary>
        public int Id { get => ConnectorUser.ID; set => ConnectorUser.ID = value; }
        public string IdEncrypted { get => ConnectorUser.IDEncrypted; set => ConnectorUser.IDEncrypted = value; }
        public string UserName { get => ConnectorUser.Name; set => ConnectorUser.Name = value; }
        public List<int> GroupIdList { get; set; }
        public List<int> JobIdList { get; set; }
        public bool HasAnyJobForControlledPrint { get; set; }
        public string Domain { get; set; }
        public EndUserVO ConnectorUser { get; set; }

        public UserConfigVO Config { get => ConnectorUser.Config; set => ConnectorUser.Config = value; }

        /// <summary>
        /// Refers to popup to change password on login page
        /// </summary>
        public bool AllowChangePassword { get; set; }

        public UserEntityDTO()
        {
            ConnectorUser = new EndUserVO();
        }

        public UserEntityDTO(string name,
            List<int> jobIdList,
            List<UserGroupVO> connectorGroups,
            bool hasAnyJobForControlledPrint)
        {
            ConnectorUser = new EndUserVO();
            // These four flags are forced to false before the merge, so they end true only if some
            // group grants them.
            ConnectorUser.Config.Fields.AllowCCe = false;
            ConnectorUser.Config.Fields.AllowDisplayScreenForProcessManager = false;
            ConnectorUser.Config.Fields.AllowDisplayScreenForUnauthorizedEvents = false;
            ConnectorUser.Config.Fields.AllowTransportOperationConfirm = false;
            ConnectorUser.Name = name;
            JobIdList = jobIdList;
            // Group ids are taken from the group VOs; a null connectorGroups makes Select throw
            // ArgumentNullException.
            GroupIdList = connectorGroups.Select(x => x.ID).ToList();
            HasAnyJobForControlledPrint = hasAnyJobForControlledPrint;
            CreateGroupsPermissions(connectorGroups);
        }

        /// <summary>
        /// Takes a ready user and plain group ids and performs no permission merge.
        /// </summary>
        public UserEntityDTO(EndUserVO connectorUser,
            List<int> jobIdList,
            List<int> connectorGroups,
            bool hasAnyJobForControlledPrint)
        {
            ConnectorUser = connectorUser;
            JobIdList = jobIdList;
            GroupIdList = connectorGroups;
            HasAnyJobForControlledPrint = hasAnyJobForControlledPrint;
        }

        /// <summary>
        /// Same as the four-argument group constructor except that the four flags are not reset and
        /// HasAnyJobForControlledPrint stays false.
        /// </summary>
        public UserEntityDTO(string name,
            List<int> jobIdList,
            List<UserGroupVO> connectorGroups)
        {
            ConnectorUser = new EndUserVO();
            ConnectorUser.Name = name;
            JobIdList = jobIdList;
            GroupIdList = connectorGroups.Select(x => x.ID).ToList();
            CreateGroupsPermissions(connectorGroups);
        }

        /// <summary>
        /// Same merge as ColdUserEntityDTO.CreateGroupsPermissions, applied to this user's
        /// Config.Fields.
        /// </summary>
        private void CreateGroupsPermissions(List<UserGroupVO> connectorGroups)
        {
            foreach (var groupItem in connectorGroups)
            {
                this.CheckBooleanPermissions(ConnectorUser.Config.Fields, groupItem.Config.Fields);
            }
        }

        /// <summary>
        /// Para configurações booleanas: se uma das configs de grupo do usuário tiver como verdadeira, atribui ao usuário como verdadeiro.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destObject"></param>
        /// <param name="sourceObject"></param>
        private void CheckBooleanPermissions<T>(T destObject, T sourceObject)
        {
            foreach (var item in sourceObject.GetType().GetProperties())
            {
                var propertyName = item.Name;
                var propertyValue = item.GetValue(sourceObject, null);

                if (item.PropertyType != typeof(string) && IsPropertyACollection(item))
                {
                    IList sourceList = (IList)item.GetValue(sourceObject, null);
                    IList destList = (IList)destObject.GetType().GetProperty(propertyName).GetValue(destObject, null);
                    foreach (var listItem in sourceList)
                    {
                        if (!destList.Contains(listItem))
                            destList.Add(listItem);
                    }

                }
                else if (item.PropertyType.IsClass && !item.PropertyType.FullName.StartsWith("System."))
                {
                    this.CheckBooleanPermissions(destObject.GetType().GetProperty(propertyName).GetValue(destObject, null), sourceObject.GetType().GetProperty(propertyName).GetValue(sourceObject, null));
                }
                else if (item.PropertyType == typeof(bool) && (bool)propertyValue)
                {
                    destObject.GetType().GetProperty(propertyName).SetValue(destObject, propertyValue, null);
                }
            }
        }

        private bool IsPropertyACollection(PropertyInfo property)
        {
            return property.PropertyType.GetInterface(typeof(IEnumerable<>).FullName) != null;
        }
    }

    /// <summary>
    /// Plain holder linking a user to a Cold entry and a profile; ProfileID may be null.
    /// </summary>
    public class UserColdProfileDTO
    {
        public long UserID { get; set; }
        public long ColdId { get; set; }
        public string ColdName { get; set; }
        public long? ProfileID { get; set; }
        public string ProfileName { get; set; }
        public string Metadata { get; set; }
        public bool IsNewColdProfile { get; set; }
        public bool GiveTotalPermissions { get; set; }

        public UserColdProfileDTO()
        {

        }
        /// <summary>
        /// newProfile and giveTotalPermissions default to false when omitted.
        /// </summary>
        public UserColdProfileDTO(long userId, long coldId, string coldName, long? profileId, string profileName, string metadata, bool newProfile = false, bool giveTotalPermissions = false)
        {
            UserID = userId;
            ColdId = coldId;
            ColdName = coldName;
            ProfileID = profileId;
            ProfileName = profileName;
            Metadata = metadata;
            IsNewColdProfile = newProfile;
            GiveTotalPermissions = giveTotalPermissions;
        }
    }

    /// <summary>
    /// Plain holder for one user's permission on a job, with a Denied flag and an optional profile
    /// id and name.
    /// </summary>
    public class UserMonitorPermissionDTO
    {
        public long UserID { get; set; }
        public long JobId { get; set; }
        public string JobName { get; set; }
        public bool Denied { get; set; }
        public long? ProfileID { get; set; }
        public string ProfileName { get; set; }

        public UserMonitorPermissionDTO()
        {

        }
        public UserMonitorPermissionDTO(long userId, long jobId, string jobName, bool denied, long? profileId, string profileName)
        {
            UserID = userId;
            JobId = jobId;
            JobName = jobName;
            Denied = denied;
            ProfileID = profileId;
            ProfileName = profileName;
        }
    }
}
