/*
 * Stores and reads end users, groups and profiles, which share the TBUSER table and are told apart
 * by its KIND column, along with the permission rows that tie them to monitored jobs, cold
 * connections and e-mail accounts. MountUser turns a TBUSER row into the matching value object, so
 * a query that feeds it must select the columns read by the branch it takes. Statements run on the
 * inherited dbConnection and dbTransaction, so a caller's transaction covers multi-step writes
 * such as InsertUser followed by the group membership inserts. Permission lookups combine a user's
 * own rows with those of the groups returned by FindUserGroups. SQL templates use {0} as the slot
 * that String.Format fills with the provider's parameter prefix, and lookups over long id or name
 * lists run in batches of 50.
 */
using JalvaTec.Security;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Provider;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe de acesso aos dados de usuários.
    /// </summary>
    public abstract class AbstractUserDAOImpl : AbstractDAOImpl, IUserDAO
    {
        #region protected methods
        
        /// <summary>
        /// Converte uma linha de tabela em um objeto de usuários.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected UserComponent MountUser(DataRow row)
        {
            // Descobrir o tipo de usuário.
            UserComponentKindEnum kind = (UserComponentKindEnum)Convert.ToInt32(row["KIND"]);

            // KIND picks the value object to build. Any value that is neither Group nor Profile
            // falls into the last branch and is built as an EndUserVO. The group branch reads ID,
            // NAME, ISADMIN, ISMASTER and CONFIGXML. The end-user branch also reads PASSWORD,
            // CHANGEPWD, TABMONITOR, DEPARTMENTID and EMAIL, so the row must carry those columns
            // when it holds an end user.
            if (kind == UserComponentKindEnum.Group)
            {
                // Montar um grupo.
                UserGroupVO ug = new UserGroupVO();
                ug.ID = Convert.ToInt32(row["ID"]);
                ug.Name = Convert.ToString(row["NAME"]);
                // The flag is true only when the stored number is exactly 1, so 0, 2 or -1 all
                // read as false. A NULL here makes Convert.ToInt32 throw, because DBNull can't be
                // converted to an integer.
                ug.IsAdmin = (Convert.ToInt32(row["ISADMIN"]) == 1);
                ug.IsMaster = (Convert.ToInt32(row["ISMASTER"]) == 1);
                ug.Kind = kind;
                // Convert.ToString turns a DBNull into an empty string, so a NULL, empty or blank
                // CONFIGXML gets a fresh default UserConfigVO instead of a null Config. Otherwise
                // the text has True and False lowercased before it is handed to
                // CoreUtil.Deserialize.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(row["CONFIGXML"])))
                    ug.Config = (UserConfigVO)CoreUtil.Deserialize(Convert.ToString(row["CONFIGXML"]).Replace("True", "true").Replace("False", "false"), typeof(UserConfigVO));
                else
                    ug.Config = new UserConfigVO();

                return ug;
            }
            else if (kind == UserComponentKindEnum.Profile)
            {
                // Montar um perfil.
                UserProfileVO up = new UserProfileVO();
                up.ID = Convert.ToInt32(row["ID"]);
                up.Name = Convert.ToString(row["NAME"]);
                // Profiles are filled from ID, NAME, KIND and CONFIGXML alone, so IsAdmin and
                // IsMaster keep their default values for profile rows, whatever the columns hold.
                up.Kind = kind;
                if (!string.IsNullOrWhiteSpace(Convert.ToString(row["CONFIGXML"])))
                    up.Config = (UserConfigVO)CoreUtil.Deserialize(Convert.ToString(row["CONFIGXML"]).Replace("True", "true").Replace("False", "false"), typeof(UserConfigVO));
                else
                    up.Config = new UserConfigVO();

                return up;
            }
            else
            {
                // Montar um usuário-final.
                EndUserVO u = new EndUserVO();
                // PASSWORD is stored encrypted with Cryptography.DefaultKey and is decrypted here,
                // so the EndUserVO holds the plain text. InsertUser, UpdateUser and UpdateUserPwd
                // encrypt with the same key, and that pairing must stay matched or stored
                // passwords stop reading back.
                u.Password = Cryptography.Decrypt(Cryptography.DefaultKey, Convert.ToString(row["PASSWORD"]));
                u.ID = Convert.ToInt32(row["ID"]);
                // IDEncrypted is the id's text encrypted with Cryptography.LicenseKey, a different
                // key from the one used for the password.
                u.IDEncrypted = Cryptography.Encrypt(Cryptography.LicenseKey, Convert.ToString(row["ID"]));
                u.Name = Convert.ToString(row["NAME"]);
                u.IsAdmin = (Convert.ToInt32(row["ISADMIN"]) == 1);
                u.IsMaster = (Convert.ToInt32(row["ISMASTER"]) == 1);
                u.ChangePwd = (Convert.ToInt32(row["CHANGEPWD"]) == 1);
                // A NULL TABMONITOR becomes 0. Enum.ToObject doesn't check that the number is a
                // defined member, so a stored 7 yields (TabMonitor)7 without error.
                u.TabMonitor = (TabMonitor)Enum.ToObject(typeof(TabMonitor), row["TABMONITOR"] == DBNull.Value ? 0 : Convert.ToInt32(row["TABMONITOR"]));
                // NULL maps to 0, mirroring InsertUser and UpdateUser, which write NULL when
                // DepartmentId is 0 or less. A department of 0 therefore survives a save-and-load
                // round trip.
                u.DepartmentId = row["DEPARTMENTID"] == DBNull.Value ? 0 : Convert.ToInt32(row["DEPARTMENTID"]);
                u.Kind = kind;
                u.Email = Convert.ToString(row["EMAIL"]);
                if (!string.IsNullOrWhiteSpace(Convert.ToString(row["CONFIGXML"])))
                    u.Config = (UserConfigVO)CoreUtil.Deserialize(Convert.ToString(row["CONFIGXML"]).Replace("True", "true").Replace("False", "false"), typeof(UserConfigVO));
                else
                    u.Config = new UserConfigVO();

                return u;
            }
        }

        /// <summary>
        /// Insere os usuários relacionados à este grupo.
        /// </summary>
        /// <param name="group"></param>
        protected void InsertGroupUsers(IList users, UserGroupVO group)
        {
            StringBuilder sb = new StringBuilder();

            // Each element is cast to UserComponent by the foreach, so a list holding anything
            // else throws InvalidCastException partway through, after earlier rows were already
            // inserted. A user listed twice is inserted twice, because nothing here checks for
            // duplicates.
            foreach (UserComponent user in users)
            {
                sb.Length = 0;
                // Writes one TBUSERGROUP row per member through the private overload below.
                InsertGroupUsers(user, group);
            }
        }

        /// <summary>
        /// Insere o usuário para qual o grupo vai pertencer.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="group"></param>
        private void InsertGroupUsers(UserComponent user, UserGroupVO group)
        {
            // group.ID must already hold the database id. InsertUser calls this path only after it
            // has read the identity back into the group object.
            String sql = String.Format("INSERT INTO TBUSERGROUP (GROUPID, USERID) VALUES ({0}, {1})", group.ID, user.ID);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Atualiza os usuários relacionados à este grupo.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="group"></param>
        private void UpdateGroupUsers(IList users, UserGroupVO group)
        {
            // Membership is replaced rather than merged: every TBUSERGROUP row of the group is
            // deleted first, and then the passed list is inserted. The list must therefore be the
            // complete new membership, and an empty list leaves the group with no members.
            string sql = String.Format("DELETE FROM TBUSERGROUP WHERE GROUPID = {0}", group.ID);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            StringBuilder sb = new StringBuilder();

            foreach (UserComponent user in users)
            {
                sb.Length = 0;
                InsertGroupUsers(user, group);
            }
        }

        #endregion

        #region users

        /// <summary>
        /// Insere uma nova entrada de usuário no banco de dados.
        /// </summary>
        /// <param name="user">Usuário a ser inserindo os dados.</param>
        public virtual void InsertUser(UserComponent user)
        {
            // The prefix fills every {0}; with a prefix of @, {0}NAME becomes @NAME, which matches
            // the name "NAME" given to dbParams below. KIND is written from user.Kind, so
            // MountUser will pick the same branch when the row is read back.
            string sql = String.Format(@"INSERT INTO TBUSER (NAME, ISADMIN, ""PASSWORD"", CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID, KIND, EMAIL)
                         VALUES ({0}NAME, {0}ISADM, {0}PWD, {0}CHANGEPWD, {0}TABMONITOR, {0}CONFIGXML, {0}ISMASTER, {0}DEPARTMENTID, {0}KIND, {0}EMAIL)", dbProvider.DBParameterPrefix());
            // These defaults are what groups and profiles store: no password, flags at 0, tab
            // monitor 0, and department 0, which is written as NULL further down.
            short isadm = 0, changepwd = 0, tabmonitor = 0, ismaster = 0;
            int department = 0;
            string pwd = null;

            if (user.IsAdmin)
                isadm = 1;

            if (user.IsMaster)
                ismaster = 1;

            // Only end users contribute password, change-password flag, tab monitor and
            // department. Profiles get part of their config cleared, and groups take neither
            // branch.
            switch (user.Kind)
            {
                case UserComponentKindEnum.User:
                    EndUserVO u = (EndUserVO)user;
                    // The caller's object is changed in place, so after InsertUser its Password
                    // holds the ciphertext rather than the plain text. The method expects plain
                    // text on entry, and passing the same object again would encrypt the
                    // ciphertext a second time.
                    u.Password = Cryptography.Encrypt(Cryptography.DefaultKey, u.Password);

                    pwd = u.Password;
                    changepwd = (short)(u.ChangePwd ? 1 : 0);
                    // Convert.ToInt16 reads the enum's numeric value and throws OverflowException
                    // if it doesn't fit in a short.
                    tabmonitor = Convert.ToInt16(u.TabMonitor);
                    department = u.DepartmentId;
                    break;
                case UserComponentKindEnum.Profile:
                    // For profiles, the IP allow list and the CNPJ filter list are emptied before
                    // the config is serialized, so profile rows are stored without them. The
                    // null-conditional chain skips the clear when any level is null, and the
                    // caller's Config object is modified as well.
                    user.Config?.Fields?.AllowAccess?.IP?.Clear();
                    user.Config?.Fields?.ConnectFilterCNPJ?.CNPJ?.Clear();
                    break;
            }

            // Preencher os parâmetros.
            DataBaseParameters dbParams = new DataBaseParameters(dbProvider);
            dbParams.Add("NAME", user.Name);
            dbParams.Add("ISADM", isadm);
            dbParams.Add("PWD", pwd);
            dbParams.Add("CHANGEPWD", changepwd);
            dbParams.Add("TABMONITOR", tabmonitor);
            dbParams.Add("CONFIGXML", CoreUtil.Serialize(user.Config));
            dbParams.Add("ISMASTER", ismaster);
            // A department of 0 or less is stored as NULL; for example, DepartmentId 0 writes NULL
            // and DepartmentId 12 writes 12.
            dbParams.Add("DEPARTMENTID", department > 0 ? department : (object)null);
            // For an int-backed enum, GetHashCode returns the member's numeric value, which is the
            // same number MountUser later converts back with Convert.ToInt32.
            dbParams.Add("KIND", user.Kind.GetHashCode());
            dbParams.Add("EMAIL", user.Email);

            // Inserir no banco de dados.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dbParams, false);
            // The identity is read on the same connection and transaction as the insert and
            // written back into the passed object. This must happen before the group branch below,
            // because InsertGroupUsers builds its rows from group.ID.
            user.ID = (int)dbProvider.GetIdentity("TBUSER", dbConnection, dbTransaction);

            // Membership rows are written only for groups, from g.GroupComponents, which must not
            // be null for a group.
            if (user.Kind == UserComponentKindEnum.Group)
            {
                UserGroupVO g = (UserGroupVO)user;
                InsertGroupUsers(g.GroupComponents, g);
            }
        }

        /// <summary>
        /// Retorna o ID, nome e o tipo de todos os usuários.
        /// </summary>
        /// <returns></returns>
        public DataSet FindAll()
        {
            // Returns only three columns sorted by name, so the result is meant for listings and
            // can't be passed to MountUser.
            string sql = "SELECT ID, NAME, KIND FROM TBUSER ORDER BY NAME";

            return DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, sql);
        }

        /// <summary>
        /// Retorna o ID, nome e o tipo de todos os usuários.
        /// </summary>
        /// <returns></returns>
        public List<UserComponent> FindAllUsersAndGroup()
        {
            List<UserComponent> result = new List<UserComponent>();

            // Selects every column that any MountUser branch reads, so rows of all three kinds can
            // be built. There is no ORDER BY, so the list follows the database's row order.
            string sql = @"SELECT ID, ""NAME"", KIND, ""PASSWORD"", ISADMIN, CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID, EMAIL FROM TBUSER";
            DataSet dsUser = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, sql);
            // When there are no rows, the method returns an empty list rather than null.
            if (dsUser.Tables.Count > 0 && dsUser.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dsUser.Tables[0].Rows)
                {
                    result.Add(MountUser(row));
                }
            }

            return result;
        }

        /// <summary>
        /// Retorna o ID e o nome de todos os grupos.
        /// </summary>
        /// <returns></returns>
        public DataSet FindAllGroups()
        {
            // The queries in this class treat KIND 1 as groups; FindADMatchingGroups casts KIND 1
            // rows built by MountUser to UserGroupVO.
            string sql = "SELECT ID, NAME FROM TBUSER WHERE KIND = 1";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Retorna o ID e o nome de todos os usuários-finais.
        /// </summary>
        /// <returns></returns>
        public DataSet FindAllEndUsers()
        {
            // KIND 0 rows are the end users, matching the counts and pages below that filter on
            // KIND = 0.
            string sql = "SELECT ID, NAME FROM TBUSER WHERE KIND = 0";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Atualiza um usuário existente no banco de dados.
        /// </summary>
        /// <param name="user">Usuário a ser atualizado no banco de dados.</param>
        public void UpdateUser(UserComponent user)
        {
            // Columns shared by every kind are set first. The end-user case appends more SET
            // items, and the WHERE clause is added last, before the single String.Format that
            // fills every {0}.
            string sql = @"UPDATE TBUSER SET NAME = {0}NAME, ISADMIN = {0}ISADMIN, ISMASTER = {0}ISMASTER, CONFIGXML = {0}CONFIGXML, EMAIL = {0}EMAIL";

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("NAME", user.Name);
            param.Add("ISADMIN", (short)(user.IsAdmin ? 1 : 0));
            param.Add("ISMASTER", (short)(user.IsMaster ? 1 : 0));
            param.Add("CONFIGXML", CoreUtil.Serialize(user.Config));
            param.Add("EMAIL", user.Email);

            // Groups and profiles leave PASSWORD, CHANGEPWD, TABMONITOR and DEPARTMENTID
            // untouched. Unlike InsertUser, no part of a profile's config is cleared here; Config
            // is serialized as given.
            switch (user.Kind)
            {
                case UserComponentKindEnum.User:
                    EndUserVO u = (EndUserVO)user;
                    // As in InsertUser, the object's Password is replaced by its ciphertext, so
                    // the caller must pass the plain text, for example the value MountUser
                    // decrypted on load.
                    u.Password = Cryptography.Encrypt(Cryptography.DefaultKey, u.Password);

                    // The trailing space keeps this clause apart from the WHERE text appended
                    // after the switch.
                    sql += @", ""PASSWORD"" = {0}PWD, CHANGEPWD = {0}CHANGEPWD, TABMONITOR = {0}TABMONITOR, DEPARTMENTID = {0}DEPARTMENTID ";

                    param.Add("PWD", u.Password);
                    param.Add("CHANGEPWD", (short)(u.ChangePwd ? 1 : 0));
                    param.Add("TABMONITOR", (short)u.TabMonitor);
                    // DepartmentId 0 or below is written as NULL, so it loads back as 0 through
                    // MountUser.
                    if (u.DepartmentId > 0)
                        param.Add("DEPARTMENTID", u.DepartmentId);
                    else
                        param.Add("DEPARTMENTID", null);

                    break;
            }

            // Formatting has to come after the last append, because the appended clauses carry
            // their own {0} slots that also need the prefix.
            sql += " WHERE ID = {0}ID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            param.Add("ID", user.ID);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);

            // For groups, the membership is then rewritten from GroupComponents, which deletes the
            // old rows and inserts the current list.
            if (user.Kind == UserComponentKindEnum.Group)
            {
                UserGroupVO g = (UserGroupVO)user;
                UpdateGroupUsers(g.GroupComponents, g);
            }
        }

        /// <summary>
        /// Retorna os dados de um usuário, baseado em seu identificador.
        /// </summary>
        /// <param name="userID">Identificador do usuário.</param>
        /// <returns></returns>
        public UserComponent FindUser(int userID)
        {
            // userID is an int formatted straight into the text. The column list covers every
            // MountUser branch.
            string sql = String.Format(@"SELECT ID, NAME, KIND, ""PASSWORD"", ISADMIN, CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID, EMAIL FROM TBUSER WHERE ID = {0}", userID);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // Returns null when the id has no row. If several rows matched, only the first would
            // be used.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            else
                return MountUser(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Apaga um usuário do banco de dados.
        /// </summary>
        /// <param name="userID">Identificador do usuário.</param>
        public void DeleteUser(int userID)
        {
            string sql;
            Object result;

            // The checks run in order, and the first nonzero count throws BusinessException before
            // anything is deleted. This one counts membership rows where the id is the GROUPID;
            // rows where the same id appears as USERID are not counted here.
            sql = String.Format("SELECT COUNT(GROUPID) FROM TBUSERGROUP WHERE GROUPID = {0}", userID);
            result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            // COUNT comes back as a number, and its text is compared with "0", so any positive
            // count stops the delete.
            if (result.ToString() != "0")
            {
                throw new BusinessException("O Grupo possui um ou mais usuários vinculados à ele.");
            }

            // A profile still referenced by monitor permissions blocks the delete.
            sql = String.Format("SELECT COUNT(PROFILEID) FROM TBMONITORPERMISSION WHERE PROFILEID = {0}", userID);
            result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            if (result.ToString() != "0")
            {
                throw new BusinessException("O Perfil está vinculado a uma ou mais permissões do e-Monitor.");
            }

            // A profile still referenced by cold permissions blocks the delete.
            sql = String.Format("SELECT COUNT(PROFILEID) FROM TBCOLDPERMISSION WHERE PROFILEID = {0}", userID);
            result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            if (result.ToString() != "0")
            {
                throw new BusinessException("O Perfil está vinculado a uma ou mais permissões do e-ColdWeb.");
            }

            // A user still present in TBPRINTERKEYS blocks the delete.
            sql = String.Format("SELECT COUNT(USERID) FROM TBPRINTERKEYS WHERE USERID = {0}", userID);
            result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            if (result.ToString() != "0")
            {
                throw new BusinessException("O usuário está vinculado a uma impressora.");
            }

            // Only the TBUSER row is deleted; rows in other tables aren't removed by this method.
            sql = String.Format("DELETE FROM TBUSER WHERE ID = {0}", userID);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Carrega os usuários que pertencem à este grupo.
        /// </summary>
        /// <param name="group">Grupo a ser carregado com os usuários.</param>
        public void LoadGroupUsers(UserGroupVO group)
        {
            // Only USERID is used from the result; every row shares the passed GROUPID.
            String sql = String.Format("SELECT GROUPID, USERID FROM TBUSERGROUP WHERE GROUPID = {0} ORDER BY GROUPID", group.ID);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // With no members, the group is left as it was. Members are appended to
            // GroupComponents without clearing it first, so loading the same group twice lists
            // each member twice.
            if (ds.Tables[0].Rows.Count == 0) return;

            DataRowCollection rows = ds.Tables[0].Rows;
            foreach (DataRow row in rows)
            {
                int userId = Convert.ToInt32(row["USERID"]);
                // Runs one FindUser query per member. If a member id has no TBUSER row, FindUser
                // returns null and that null is added to the list.
                group.GroupComponents.Add(FindUser(userId));
            }
        }

        /// <summary>
        /// Retorna tudo que um usuário pode monitorar.
        /// </summary>
        /// <param name="userID">Identificador do usuário.</param>
        public virtual DataSet FindUserMonitorJobs(int userID)
        {
            // Groups are loaded first, because whether any exist decides if the group clause is
            // appended to the WHERE.
            List<UserGroupVO> groups = FindUserGroups(userID);
            bool userPertenceGrupo = groups.Count > 0;
            StringBuilder sql;
            DataBaseParameters parameters = new DataBaseParameters();

            // The base clause keeps jobs granted to the user directly with DENIED = 0. PROFILEID
            // is selected, so DISTINCT still leaves one row per job and profile pair, which
            // RemoveDuplicatedJobs later reduces to one row per job.
            sql = new StringBuilder(@"SELECT DISTINCT 
                                                    J.ID, 
                                                    JOBNAME AS NAME, 
                                                    J.KIND, 
                                                    J.POWERBICONFIG, 
                                                    THREADID, 
                                                    EVENTEXECUTORID, 
                                                    INPUTCONNECTIONID, 
                                                    OUTPUTID, 
                                                    1 AS SORTER, 
                                                    PROFILEID, 
                                                    CERTNAME,
                                                    J.CONFIGXML
                                                FROM 
                                                    TBMONITORPERMISSION
                                                INNER JOIN 
                                                    TBNDDJOB J ON TBMONITORPERMISSION.NDDJOBID = J.ID
                                                LEFT OUTER JOIN 
                                                    TBNDDLINKCOMPONENT C ON J.NDDLINKCOMPONENTID = C.ID
                                                WHERE 
                                                    (USERID = {0}USERID AND DENIED = 0)");

            // With no groups, the query has only the user's own grants; AppendGroupConditions
            // needs at least one group to build valid SQL.
            if (userPertenceGrupo)
                AppendGroupConditions(sql, parameters, groups, userID);

            // Sorting PROFILEID descending within a job name puts that job's highest profile id
            // first, so RemoveDuplicatedJobs, which keeps the first row per job, keeps it. For job
            // 5 with rows for profiles 3 and 7, the profile 7 row survives. Where NULL profiles
            // sort is up to the database.
            sql.Append(" ORDER BY JOBNAME ASC, PROFILEID DESC");

            parameters.Add("USERID", userID);

            // Formatting runs once, after the group clause and ORDER BY are appended, so every {0}
            // from all the pieces gets the prefix.
            string formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());
            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters);
            // Removes later rows of a job that appears more than once, leaving one row per job ID.
            RemoveDuplicatedJobs(result);

            return result;
        }

        /// <summary>
        /// Adiciona Condições que verificam as permissões dos grupos do usuário
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="sb"></param>
        /// <param name="groups"></param>
        /// <param name="userID"></param>
        protected void AppendGroupConditions(StringBuilder sb, DataBaseParameters parameters, List<UserGroupVO> groups, int userID)
        {
            // For two groups, the text appended is OR ((( USERID = {0}USERID_0 OR USERID =
            // {0}USERID_1) AND DENIED = 0) AND (SELECT COUNT(USERID) ... ) = 0). A group grant
            // counts only while the user has no personal DENIED = 1 row for the same job, so a
            // personal deny overrides any group grant. A group's own deny rows are just not
            // selected; they don't cancel another group's grant.
            sb.Append(" OR (((");

            // The list must not be empty: with zero groups, the opening parentheses would be
            // followed directly by the closing text and the SQL would be invalid.
            // FindUserMonitorJobs checks the count before calling.
            for (int i = 0; i < groups.Count; ++i)
            {
                // The parameter name USERID_i has to match the {0}USERID_i placeholder written for
                // the same index.
                parameters.Add("USERID_" + i.ToString(), groups[i].ID);

                if (i > 0) sb.Append(" OR ");

                sb.Append(" USERID = {0}USERID_" + i.ToString());
            }

            // USERID2 is a second parameter carrying the user id, used by the nested deny count.
            parameters.Add("USERID2", userID);
            
            sb.Append(") AND DENIED = 0) AND (SELECT COUNT(USERID) FROM TBMONITORPERMISSION WHERE USERID = {0}USERID2 AND NDDJOBID = J.ID AND DENIED = 1) = 0)");
        }

        /// <summary>
        /// Keeps the first row seen for each job ID in the table's current order and removes every
        /// later one. Removals are collected during the scan and applied afterwards, because
        /// changing a DataRowCollection while enumerating it throws InvalidOperationException.
        /// </summary>
        protected void RemoveDuplicatedJobs(DataSet result)
        {
            List<Int64> jobIdList = new List<Int64>();
            List<DataRow> rowsToRemove = new List<DataRow>();

            foreach (DataRow dr in result.Tables[0].Rows)
            {
                Int64 jobId = Convert.ToInt64(dr["ID"]);

                if (jobIdList.Contains(jobId))
                    rowsToRemove.Add(dr);
                else
                    jobIdList.Add(jobId);
            }

            foreach (DataRow row in rowsToRemove)
            {
                result.Tables[0].Rows.Remove(row);
            }
        }

        /// <summary>
        /// Retorna as tarefas que podem ser monitoradas com base em uma lista de ids obtidas nas permissões de grupos.
        /// </summary>
        /// <param name="jobIdList"></param>
        /// <returns></returns>
        public virtual DataSet FindUserMonitorJobs(List<int> jobIdList)
        {
            // Job ids go into the IN list in batches of 50. An empty jobIdList skips the loop, and
            // the method returns null instead of a DataSet.
            List<DataRow> rowsToRemove = new List<DataRow>();
            DataSet ds = null;
            int skip = 0;
            int take = 50;

            // Skip and Take are lazy, so the query is evaluated again by Any and by string.Join. A
            // new query is built after skip advances at the end of each pass.
            var query = jobIdList.Skip(skip).Take(take);

            while (query.Any())
            {
                string jobs = string.Join(",", query);
                // The ids come from a List<int> and are joined as numbers. Rows are filtered by
                // job id and DENIED = 0 without any user condition, so grant rows of every user
                // and group on those jobs are returned, one per distinct column combination.
                string sql = "SELECT DISTINCT J.ID, JOBNAME AS NAME, J.KIND, THREADID, EVENTEXECUTORID, INPUTCONNECTIONID, OUTPUTID, PROFILEID, 1 AS SORTER, CERTNAME, J.POWERBICONFIG, J.CONFIGXML FROM TBMONITORPERMISSION\r\n                                                    INNER JOIN TBNDDJOB J ON TBMONITORPERMISSION.NDDJOBID = J.ID\r\n                                                    LEFT OUTER JOIN TBNDDLINKCOMPONENT C ON J.NDDLINKCOMPONENTID = C.ID\r\n                                                    WHERE (J.ID IN (" + jobs + ") AND DENIED = 0) ORDER BY JOBNAME ASC";

                DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

                // The first batch's DataSet becomes the result, and later batches are merged into
                // it, so the loop below sees every row collected so far.
                if (ds == null)
                {
                    ds = result;
                }
                else
                {
                    ds.Merge(result);
                }


                // The scan covers the whole accumulated table after each batch, not just the new
                // rows, so rows from earlier batches are checked again. The Contains check keeps a
                // row from being listed for removal twice.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    long jobId = Convert.ToInt64(dr["ID"]);
                    // A NULL PROFILEID becomes an empty string through Convert.ToString, so it
                    // counts as 0 and doesn't trigger removal.
                    long profileId = !string.IsNullOrWhiteSpace(Convert.ToString(dr["PROFILEID"])) ? Convert.ToInt64(dr["PROFILEID"]) : 0;

                    if (profileId > 0)
                    {
                        // The row marked for removal is the first row in the table with this job's
                        // ID, which is dr itself only when dr is that first row. For job 4 with
                        // rows (no profile) and (profile 9), the profile 9 row triggers the
                        // removal and the no-profile row is the one marked. A job whose only row
                        // has a profile loses that row.
                        DataRow currentRow = ds.Tables[0].AsEnumerable().FirstOrDefault(r => Convert.ToInt64(r.Field<object>("ID")) == jobId);
                        if (!rowsToRemove.Contains(currentRow))
                            rowsToRemove.Add(currentRow);
                    }
                }

                skip += take;
                query = jobIdList.Skip(skip).Take(take);
            }

            // Removals are applied after every batch has been merged, for the same reason as in
            // RemoveDuplicatedJobs.
            foreach (DataRow er in rowsToRemove)
            {
                ds.Tables[0].Rows.Remove(er);
            }

            return ds;
        }

        /// <summary>
        /// Retorna tudo que pode ser monitorado no banco de dados.
        /// </summary>
        /// <returns></returns>
        public DataSet FindAllMonitorJobs()
        {
            // Lists every job ordered by ID, with no permission filter.
            string sql = "SELECT ID, JOBNAME AS NAME, KIND, THREADID FROM TBNDDJOB ORDER BY ID ASC";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }
        #endregion

        #region cold

        /// <summary>
        /// Retorna os campos liberados ou não para pesquisa no COLD
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="connectionID">ID da conexão que se deseja pesquisar as permissões</param>
        /// <returns></returns>
        public List<ColdPermission> FindUserColdPermissions(int userID, int connectionID)
        {
            // Runs the same query twice, once for allowed rows (DENIED 0) and once for denied rows
            // (DENIED 1), and merges both into one ColdPermission per field name.
            DataSet allowedData = FindUserColdPermissions(userID, connectionID, 0);
            DataSet deniedData = FindUserColdPermissions(userID, connectionID, 1);

            return BuildUserColdPermissionList(allowedData.Tables[0], deniedData.Tables[0]);
        }

        /// <summary>
        /// Busca as permissões que o usuário e os grupos que o mesmo faz parte possuem
        /// para as conexões cold que tem a ação determinada pelo parâmetro definictionId
        /// </summary>
        /// <param name="userId">ID do usuário</param>
        /// <param name="coldConnectionsId">Lista de conexões que determinad ação existe</param>

        /// <returns>Lista de conexões que o usuário possui permissão</returns>
        public List<ColdPermission> FindColdPermissionsForActions(int userId, List<int> coldConnectionsId)
        {
            List<ColdPermission> coldConectionsList = new List<ColdPermission>();
            // Only rows whose USERID is the given user are read, so group rows are not considered
            // here. The id list is joined into the IN clause, so it must hold at least one id; an
            // empty list leaves IN () in the SQL.
            string sql = string.Format(@"SELECT 
                                COLDCONNECTIONID, 
                                U.CONFIGXML AS USERCONFIG, 
                                P.CONFIGXML AS PROFILECONFIG 
                            FROM TBCOLDPERMISSION C
                                INNER JOIN TBUSER U ON C.USERID = U.ID
                                LEFT JOIN TBUSER P ON C.PROFILEID = P.ID
                            WHERE C.USERID = {0} AND COLDCONNECTIONID IN ({1})", userId, string.Join<int>(",", coldConnectionsId));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // A connection can have several rows, one per field, and the first row read for a
            // connection decides the configs attached to its entry.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // cria uma lista de registros de connectionIds que tem o campo config, para evitar duplicadaes de pesquisas de um mesmo registro na tabela
                // irá existir mais de um registro para cada connectionId
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    int connectionId = Convert.ToInt32(row["COLDCONNECTIONID"]);
                    string userConfig = row["USERCONFIG"].ToString();
                    string profileConfig = string.Empty;

                    if (row["PROFILECONFIG"] != DBNull.Value)
                        profileConfig = row["PROFILECONFIG"].ToString();

                    // Connections already in the list are skipped, which gives one ColdPermission
                    // per connection id.
                    if (!coldConectionsList.Exists(x => x.ConnectionID == connectionId))
                    {
                        ColdPermission cp = new ColdPermission();
                        cp.ConnectionID = connectionId;

                        // The EndUserVO carries only the user's config; its ID and other fields
                        // aren't filled from this query.
                        cp.UserComponent = new EndUserVO();
                        
                        if (!string.IsNullOrWhiteSpace(userConfig))
                        {
                            cp.UserComponent.Config = (UserConfigVO)CoreUtil.Deserialize(userConfig.Replace("True", "true").Replace("False", "false"), typeof(UserConfigVO));
                        }

                        // Profile is set only when the joined profile row has a non-blank
                        // CONFIGXML; otherwise this method leaves it unassigned.
                        if (!string.IsNullOrWhiteSpace(profileConfig))
                        {
                            cp.Profile = new UserProfileVO();
                            cp.Profile.Config = (UserConfigVO)CoreUtil.Deserialize(profileConfig.Replace("True", "true").Replace("False", "false"), typeof(UserConfigVO));
                        }

                        coldConectionsList.Add(cp);
                    }
                }
            }

            return coldConectionsList;
        }


        /// <summary>
        /// Busca as permissões da tabela baseado no filtro.
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="connectionID"></param>
        /// <param name="deniedValue">0- Model AllowAccessORM / 1- Model DenyAccessORM</param>
        /// <returns>DataTable com as permissões encontradas</returns>
        private DataSet FindUserColdPermissions(int userID, int connectionID, int deniedValue)
        {
            // The parenthesis after USERID is left open so that one OR term per group can be
            // appended; the closing text comes with the DENIED filter. With two groups, the WHERE
            // reads (COLDCONNECTIONID = p) AND (USERID = u OR USERID = g0 OR USERID = g1) AND
            // DENIED = d.
            StringBuilder sql = new StringBuilder(@"SELECT USERID, COLDCONNECTIONID AS CONNID, FIELDNAME AS FIELD, EXPRESSION, DENIED FROM TBCOLDPERMISSION
                                                    WHERE (COLDCONNECTIONID = {0}CONNECTIONID) AND (USERID = {0}USERID");
            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add("CONNECTIONID", connectionID);
            parameters.Add("USERID", userID);

            // Buscar pelos grupos que esse usuário faz parte
            List<UserGroupVO> groups = FindUserGroups(userID);

            // Unlike the monitor queries, there is no check for a personal deny here: user and
            // group rows with the requested DENIED value all come back, and denied values are
            // gathered by the second call.
            if (groups.Count > 0)
            {
                for (int i = 0; i < groups.Count; ++i)
                {
                    sql.Append(" OR USERID = {0}USERID_" + i.ToString());
                    parameters.Add("USERID_" + i.ToString(), groups[i].ID);
                }
            }

            // The closing parenthesis is appended whether or not groups were added, so the clause
            // stays balanced with zero groups.
            sql.Append(") AND DENIED = {0}DENIED");
            parameters.Add("DENIED", deniedValue);

            string formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters);
        }

        /// <summary>
        /// Retorna os campos liberados ou não para pesquisa no COLD
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="groupIds"></param>
        /// <param name="connectionID">ID da conexão que se deseja pesquisar as permissões</param>
        /// <returns></returns>
        public List<ColdPermission> FindUserColdPermissions(int userID, List<int> groupIds, int connectionID)
        {
            // Works like the overload above, but the caller supplies the group ids, so
            // FindUserGroups isn't queried.
            DataSet allowedData = FindUserColdPermissions(userID, groupIds, connectionID, 0);
            DataSet deniedData = FindUserColdPermissions(userID, groupIds, connectionID, 1);

            return BuildUserColdPermissionList(allowedData.Tables[0], deniedData.Tables[0]);
        }

        /// <summary>
        /// Busca as permissões da tabela baseado no filtro.
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="groupIds"></param>
        /// <param name="connectionID"></param>
        /// <param name="deniedValue">0- Model AllowAccessORM / 1- Model DenyAccessORM</param>
        /// <returns>DataTable com as permissões encontradas</returns>
        private DataSet FindUserColdPermissions(int userID, List<int> groupIds, int connectionID, int deniedValue)
        {
            StringBuilder sql = new StringBuilder(@"SELECT USERID, COLDCONNECTIONID AS CONNID, FIELDNAME AS FIELD, EXPRESSION, DENIED FROM TBCOLDPERMISSION
                                                    WHERE (COLDCONNECTIONID = {0}CONNECTIONID) AND (USERID = {0}USERID");
            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add("CONNECTIONID", connectionID);
            parameters.Add("USERID", userID);

            // An empty groupIds list leaves just the user's own rows, and the parenthesis is still
            // closed below.
            if (groupIds.Count > 0)
            {
                for (int i = 0; i < groupIds.Count; ++i)
                {
                    sql.Append(" OR USERID = {0}USERID_" + i.ToString());
                    parameters.Add("USERID_" + i.ToString(), groupIds[i]);
                }
            }

            sql.Append(") AND DENIED = {0}DENIED");
            parameters.Add("DENIED", deniedValue);

            string formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters);
        }

        /// <summary>
        /// Cria a lista de permissões
        /// </summary>
        /// <param name="allowedTable"></param>
        /// <param name="deniedTable"></param>
        /// <returns></returns>
        private List<ColdPermission> BuildUserColdPermissionList(DataTable allowedTable, DataTable deniedTable)
        {
            // Builds one entry per FieldName, so rows from the user and from its groups that name
            // the same field are merged into one entry. ConnectionID comes from the first row seen
            // for that field.
            List<ColdPermission> userPermissionsAllowed = new List<ColdPermission>();

            foreach (DataRow row in allowedTable.Rows)
            {
                ColdPermission userPermission = new ColdPermission();
                userPermission.ConnectionID = Convert.ToInt32(row["CONNID"]);
                userPermission.FieldName = Convert.ToString(row["FIELD"]);

                // EXPRESSION holds values separated by semicolons: "A;B" adds A and B. A NULL or
                // empty expression becomes "" and adds a single empty string.
                string[] listOfValues = Convert.ToString(row["EXPRESSION"]).Split(new[] { ';' });

                bool alreadyCreatedEntry = false;
                // Looks for an entry with the same field name; if one is found, the new object is
                // discarded and values go into the existing entry. Repeated values are added
                // again, not removed.
                foreach (ColdPermission p in userPermissionsAllowed)
                {
                    if (p.FieldName == userPermission.FieldName)
                    {
                        alreadyCreatedEntry = true;
                        userPermission = p;
                        break;
                    }
                }

                foreach (string value in listOfValues)
                    userPermission.AllowedValues.Add(value);

                if (!alreadyCreatedEntry)
                    userPermissionsAllowed.Add(userPermission);
            }

            // Denied rows are merged into the same entries. Allowed rows (CITY, "A;B") and (CITY,
            // "C") plus denied rows (CITY, "B") and (STATE, "D") give CITY with allowed A, B, C
            // and denied B, and STATE with no allowed values and denied D.
            foreach (DataRow row in deniedTable.Rows)
            {
                ColdPermission userPermission = new ColdPermission();
                userPermission.ConnectionID = Convert.ToInt32(row["CONNID"]);
                userPermission.FieldName = Convert.ToString(row["FIELD"]);

                string[] listOfValues = Convert.ToString(row["EXPRESSION"]).Split(new[] { ';' });

                bool alreadyCreatedEntry = false;
                // Searches the same list that holds the allowed entries, so a field that appears
                // only in denied rows gets an entry of its own with just DeniedValues.
                foreach (ColdPermission p in userPermissionsAllowed)
                {
                    if (p.FieldName == userPermission.FieldName)
                    {
                        alreadyCreatedEntry = true;
                        userPermission = p;
                        break;
                    }
                }

                foreach (string value in listOfValues)
                    userPermission.DeniedValues.Add(value);

                if (!alreadyCreatedEntry)
                    userPermissionsAllowed.Add(userPermission);
            }

            return userPermissionsAllowed;
        }

        /// <summary>
        /// Retorna as permissões de uma determinada conexão cold.
        /// </summary>
        /// <param name="coldConnectionID"></param>
        /// <returns></returns>
        public DataSet FindConnectionColdPermissions(int coldConnectionID)
        {
            // Returns every permission row of the connection, allowed and denied, for all users,
            // grouped by user id through the sort.
            string sql = String.Format(@"SELECT USERID, FIELDNAME AS FIELD, EXPRESSION, DENIED FROM TBCOLDPERMISSION WHERE COLDCONNECTIONID = {0} ORDER BY USERID ASC", coldConnectionID);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }
        #endregion

        #region monitor
        /// <summary>
        /// Retorna os usuários de um grupo.
        /// </summary>
        /// <param name="groupID">Identificador do grupo.</param>
        /// <returns></returns>
        public DataSet FindGroupUsers(int groupID)
        {
            // Returns only member ids, through the ExecuteDataSet overload that takes just the
            // connection and the text.
            string sql = String.Format("SELECT USERID FROM TBUSERGROUP WHERE GROUPID = {0}", groupID);

            return DataBaseHelper.ExecuteDataSet(dbConnection, sql);
        }
        #endregion

        #region user permissions
        /// <summary>
        /// Retorna os grupos de um usuário.
        /// </summary>
        /// <param name="userID">Identificador do usuário.</param>
        /// <returns>Lista com grupo do usuário.</returns>
        public List<UserGroupVO> FindUserGroups(int userID)
        {
            // Joins membership rows to TBUSER on the group id. TABMONITOR and EMAIL aren't
            // selected, so every joined row must be a group: the end-user branch of MountUser
            // reads those columns, and the cast below requires a UserGroupVO.
            string sql = string.Format(@"SELECT ID, NAME, ""PASSWORD"", KIND, ISADMIN, CHANGEPWD, ISMASTER, DEPARTMENTID, CONFIGXML FROM TBUSERGROUP INNER JOIN TBUSER ON TBUSERGROUP.GROUPID = TBUSER.ID WHERE TBUSERGROUP.USERID = {0}USERID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add("USERID", userID);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            List<UserGroupVO> groups = new List<UserGroupVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // MountUser builds the group's flags and config from the joined columns.
                UserGroupVO group = (UserGroupVO)MountUser(row);
                groups.Add(group);
            }

            return groups;
        }



        /// <summary>
        /// Retorna os grupos identificados pelo array de identificadores passados.
        /// </summary>
        /// <param name="groupIds">O array de identificadores.</param>
        /// <returns>Lista com grupos do usuário.</returns>
        public List<UserGroupVO> FindUserGroups(List<int> groupIds)
        {
            // Ids are sent in batches of 50 joined into an IN list. Ids without a row are left
            // out, an empty list returns an empty list, and results keep batch order.
            List<UserGroupVO> groups = new List<UserGroupVO>();
            int skip = 0;
            int take = 50;

            var query = groupIds.Skip(skip).Take(take);

            while (query.Any())
            {
                string groupsOnQuery = string.Join<int>(",", query);
                // Like FindUserGroups(int), this selects no TABMONITOR or EMAIL, so every id must
                // belong to a group row for MountUser and the cast to succeed.
                string sql = "SELECT ID, NAME, \"PASSWORD\", KIND, ISADMIN, CHANGEPWD, ISMASTER, DEPARTMENTID, CONFIGXML FROM TBUSER WHERE ID IN (" + groupsOnQuery + ")";

                DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    UserComponent groupUser = MountUser(row);
                    groups.Add((UserGroupVO)groupUser);
                }

                skip += take;
                query = groupIds.Skip(skip).Take(take);
            }

            return groups;
        }

        /// <summary>
        /// Retorna as permissões de um determinado trabalho NFe.
        /// </summary>
        /// <param name="jobID"></param>
        /// <returns></returns>
        public DataSet FindJobNFePermissions(int jobID)
        {
            // Both joins are LEFT joins, so a permission row stays even when its user or profile
            // row is missing, with NAME or PROFILENAME then NULL.
            string sql = String.Format(@"SELECT 
	                            NDDJOBID, 
	                            USERID, 
	                            DENIED, 
	                            U.NAME,
	                            PROFILEID,
	                            P.NAME as PROFILENAME
                            FROM TBMONITORPERMISSION 
                            LEFT JOIN TBUSER U ON (TBMONITORPERMISSION.USERID = U.ID)
                            LEFT JOIN TBUSER P ON (TBMONITORPERMISSION.PROFILEID = P.ID)
                            WHERE NDDJOBID = {0} ORDER BY U.NAME", jobID);

            return DataBaseHelper.ExecuteDataSet(dbConnection, sql);
        }

        /// <summary>
        /// Busca um usuário pelo seu nome.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual UserComponent FindByName(string name)
        {
            // Case-insensitive name lookup: the column is lowered in SQL and the argument is
            // lowered in C#. A null name throws at ToLower. If several rows match, the first one
            // is returned.
            String sql = String.Format(@"SELECT ID, ""NAME"", KIND, ""PASSWORD"", ISADMIN, CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID, EMAIL FROM TBUSER WHERE LOWER(NAME) = {0}NAME", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", name.ToLower());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count == 0)
                return null;
            else
                return MountUser(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Busca um usuário pelo seu nome.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual UserGroupVO FindGroupByName(string name)
        {
            // The query doesn't filter on KIND. A matching end-user row has no EMAIL selected, so
            // MountUser throws, and a matching profile fails the cast below, instead of the method
            // returning null.
            String sql = String.Format(@"SELECT ID, ""NAME"", KIND, ""PASSWORD"", ISADMIN, CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID FROM TBUSER WHERE LOWER(NAME) = {0}NAME", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", name.ToLower());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                UserGroupVO group = (UserGroupVO)MountUser(ds.Tables[0].Rows[0]);
                return group;
            }
        }
        #endregion

        #region NFe Monitor Permission


        /// <summary>
        /// Insere as permissões de um determinado trabalho de Monitoramento de NFe.
        /// </summary>
        /// <param name="monitorPermission"></param>
        public void InsertNFeMonitorPermission(NFeMonitorPermission monitorPermission)
        {
            // Writes one monitor permission row. DENIED is stored as 1 or 0, and PROFILEID is NULL
            // when the permission has no profile.
            string sql = string.Format("INSERT INTO TBMONITORPERMISSION (USERID, NDDJOBID, DENIED, PROFILEID) VALUES ({0}USERID, {0}NDDJOBID, {0}DENIED, {0}PROFILEID)", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("USERID", monitorPermission.UserComponent.ID);
            parameters.Add("NDDJOBID", monitorPermission.TorrelioJobID);
            parameters.Add("DENIED", monitorPermission.Denied ? 1 : 0);
            if (monitorPermission.Profile == null)
            {
                parameters.Add("PROFILEID", DBNull.Value);
            }
            else
            {
                parameters.Add("PROFILEID", monitorPermission.Profile.ID);
            }

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
        #endregion

        #region cold

        /// <summary>
        /// Atualiza a senha de um usuário. Deve-se chamar isso pelo ManagerService, pois ele verifica a validação da senha.
        /// </summary>
        /// <param name="user"></param>
        public void UpdateUserPwd(EndUserVO user)
        {
            // The object's Password is replaced by its ciphertext. Setting CHANGEPWD to 0 clears
            // the flag that MountUser reads into ChangePwd.
            user.Password = Cryptography.Encrypt(Cryptography.DefaultKey, user.Password);

            // The user id is formatted into the text as {1}, while the password goes in as the PWD
            // parameter.
            string sql = String.Format(@"UPDATE TBUSER SET ""PASSWORD"" = {0}PWD, CHANGEPWD = 0 WHERE ID = {1}", dbProvider.DBParameterPrefix(), user.ID);
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("PWD", user.Password);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Método que insere uma nova permissão do Cold para um usuário.
        /// </summary>
        /// <param name="coldPermission"></param>
        /// <param name="expression"></param>
        /// <param name="denied"></param>
        public void InsertColdPermission(ColdPermission coldPermission, string expression, bool denied)
        {
            // The expression is passed separately from the ColdPermission's value lists and stored
            // as given. UserComponent must carry the database id of the user or group that owns
            // the row.
            string sql = @"INSERT INTO TBCOLDPERMISSION (USERID, COLDCONNECTIONID, FIELDNAME, EXPRESSION, DENIED, PROFILEID) VALUES ({0}USERID, {0}COLDCONNECTIONID, {0}FIELDNAME, {0}EXPRESSION, {0}DENIED, {0}PROFILEID)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("USERID", coldPermission.UserComponent.ID);
            parameters.Add("COLDCONNECTIONID", coldPermission.ConnectionID);
            parameters.Add("FIELDNAME", coldPermission.FieldName);
            parameters.Add("EXPRESSION", expression);
            parameters.Add("DENIED", denied ? 1 : 0);

            // Without a profile, PROFILEID is stored as NULL.
            if (coldPermission.Profile != null)
                parameters.Add("PROFILEID", coldPermission.Profile.ID);
            else
                parameters.Add("PROFILEID", DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Apaga as permissões de uma conexão do Cold.
        /// </summary>
        /// <param name="coldConnectionID"></param>
        public void DeleteConnectionColdPermissions(int coldConnectionID)
        {
            // Deletes every row of the connection, allowed and denied, for all users.
            String sql = String.Format("DELETE FROM TBCOLDPERMISSION WHERE COLDCONNECTIONID = {0}", coldConnectionID);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }
        #endregion cold

        #region monitor permissions

        /// <summary>
        /// Apaga as permissões de monitoramento para este Job.
        /// </summary>
        public void DeleteJobMonitoringPermissions(int jobID)
        {
            // Deletes every user's and group's rows for the job, allowed and denied.
            String sql = String.Format("DELETE FROM TBMONITORPERMISSION WHERE NDDJOBID = {0}", jobID);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }
        #endregion

        #region email permissions

        /// <summary>
        /// Apaga as permissões de uma determinada conta no servidor de e-mail.
        /// </summary>
        /// <param name="accountID"></param>
        public void DeleteUserEmailAccountPermissions(int accountID)
        {
            // Deletes every user's rows for the account.
            String sql = String.Format("DELETE FROM TBEMAILPERMISSION WHERE EMAILACCOUNTID = {0}", accountID);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Insere as permissões de uma determinada conta no servidor de e-mail.
        /// </summary>
        /// <param name="permission"></param>
        public void InsertUserEmailAccountPermission(UserEmailAccountPermissionVO permission)
        {
            // DENIED is stored as 1 or 0 from the bool.
            String sql = String.Format("INSERT INTO TBEMAILPERMISSION (USERID, EMAILACCOUNTID, DENIED) VALUES ({0}USERID, {0}EMAILACCOUNTID, {0}DENIED)", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("USERID", permission.User.ID);
            parameters.Add("EMAILACCOUNTID", permission.EmailAccount.Id);
            parameters.Add("DENIED", permission.Denied ? 1 : 0);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

        }

        /// <summary>
        /// Retorna as permissões de uma determinada conta do servidor de e-mail.
        /// </summary>
        /// <param name="accountID"></param>
        /// <returns></returns>
        public DataSet FindUserEmailAccountPermissions(int accountID)
        {
            String sql = String.Format("SELECT EMAILACCOUNTID, USERID, DENIED FROM TBEMAILPERMISSION WHERE EMAILACCOUNTID = {0} ORDER BY USERID ASC", accountID);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Busca as contas do e-mail que um determinado usuário está autorizado a utilizar.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public DataSet FindUserEmailAccounts(long userId)
        {
            // Same shape as the monitor-job query: the user's own allowed rows, plus group grants
            // that stand only while the nested count of the user's DENIED = 1 rows under USERID2
            // is zero.
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("USERID", userId);
            StringBuilder sql = new StringBuilder(@"SELECT ID, EMAIL, DISPLAYNAME, SERVERID, ""DOMAIN"", USERNAME, ""PASSWORD"", BODYSUBJECTID FROM TBEMAILPERMISSION INNER JOIN TBEMAILACCOUNT ON
                                                    TBEMAILPERMISSION.EMAILACCOUNTID = TBEMAILACCOUNT.ID WHERE (USERID = {0}USERID AND DENIED = 0) ");
            // The long id is converted to int for the group lookup, so an id above int.MaxValue
            // throws OverflowException.
            List<UserGroupVO> groups = FindUserGroups(Convert.ToInt32(userId));

            // Without groups, the group clause and USERID2 are left out, and the WHERE holds only
            // the user's own grants.
            if (groups.Count > 0)
            {
                sql.Append(" OR (((");

                for (int i = 0; i < groups.Count; ++i)
                {
                    if (i > 0) sql.Append(" OR ");

                    sql.Append(" USERID = {0}USERID_" + i.ToString());

                    parameters.Add("USERID_" + i.ToString(), groups[i].ID);
                }

                sql.Append(") AND DENIED = 0) AND (SELECT COUNT(USERID) FROM TBEMAILPERMISSION WHERE USERID = {0}USERID2 AND EMAILACCOUNTID = ID AND DENIED = 1) = 0)");
                parameters.Add("USERID2", userId);
            }

            // The result is ordered by account ID, while the overload below orders by EMAIL.
            sql.Append(" ORDER BY ID ASC");

            string formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters);
        }

        /// <summary>
        /// Same query as above, but the caller supplies the group ids, so FindUserGroups isn't
        /// called.
        /// </summary>
        public DataSet FindUserEmailAccounts(int userId, List<int> groupIds)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("USERID", userId);
            StringBuilder sql = new StringBuilder(@"SELECT ID, EMAIL, DISPLAYNAME, SERVERID, ""DOMAIN"", USERNAME, ""PASSWORD"", BODYSUBJECTID FROM TBEMAILPERMISSION INNER JOIN TBEMAILACCOUNT ON
                                                    TBEMAILPERMISSION.EMAILACCOUNTID = TBEMAILACCOUNT.ID WHERE (USERID = {0}USERID AND DENIED = 0) ");

            if (groupIds.Count > 0)
            {
                sql.Append(" OR (((");

                for (int i = 0; i < groupIds.Count; ++i)
                {
                    if (i > 0) sql.Append(" OR ");

                    sql.Append(" USERID = {0}USERID_" + i.ToString());

                    parameters.Add("USERID_" + i.ToString(), groupIds[i]);
                }

                sql.Append(") AND DENIED = 0) AND (SELECT COUNT(USERID) FROM TBEMAILPERMISSION WHERE USERID = {0}USERID2 AND EMAILACCOUNTID = ID AND DENIED = 1) = 0)");
                parameters.Add("USERID2", userId);
            }

            sql.Append(" ORDER BY EMAIL ASC");

            string formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters);
        }

        /// <summary>
        /// Counts joined permission rows with the same conditions as the query above. COUNT(ID)
        /// counts rows rather than distinct accounts, so an account granted directly and through
        /// one group adds 2.
        /// </summary>
        public int CountUserEmailAccounts(int userId, List<int> groupIds)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("USERID", userId);
            StringBuilder sql = new StringBuilder(@"SELECT COUNT(ID) FROM TBEMAILPERMISSION INNER JOIN TBEMAILACCOUNT ON
                                                    TBEMAILPERMISSION.EMAILACCOUNTID = TBEMAILACCOUNT.ID WHERE (USERID = {0}USERID AND DENIED = 0) ");

            if (groupIds.Count > 0)
            {
                sql.Append(" OR (((");

                for (int i = 0; i < groupIds.Count; ++i)
                {
                    if (i > 0) sql.Append(" OR ");

                    sql.Append(" USERID = {0}USERID_" + i.ToString());

                    parameters.Add("USERID_" + i.ToString(), groupIds[i]);
                }

                sql.Append(") AND DENIED = 0) AND (SELECT COUNT(USERID) FROM TBEMAILPERMISSION WHERE USERID = {0}USERID2 AND EMAILACCOUNTID = ID AND DENIED = 1) = 0)");
                parameters.Add("USERID2", userId);
            }

            string formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters));
        }

        #endregion
        public DataSet FindUsersByColdConnection(int ConnectionID)
        {
            // Returns one row per cold permission row of the connection, so a user appears once
            // per field and DENIED value. PROFILENAME is NULL when the row has no profile.
            string sql = string.Format(@"SELECT USERS.ID, USERS.NAME, USERS.KIND, CP.FIELDNAME, CP.EXPRESSION, CP.DENIED, CP.PROFILEID, PROFILE.NAME AS PROFILENAME FROM TBUSER USERS
                                                INNER JOIN TBCOLDPERMISSION CP ON CP.USERID = USERS.ID
                                                LEFT JOIN TBUSER PROFILE ON CP.PROFILEID = PROFILE.ID
                                                WHERE CP.COLDCONNECTIONID = {0} ORDER BY USERS.NAME", ConnectionID);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public DataSet FindUserPermissions(int userID, int ConnectionID, string field)
        {
            // Format slot {0} is the connection id, {1} the parameter prefix and {2} the user id.
            // With connection 3, prefix @ and user 8, the text ends CP.COLDCONNECTIONID = 3 AND
            // CP.FIELDNAME = @FIELDNAME AND USERS.ID = 8.
            String sql = String.Format(@"SELECT CP.EXPRESSION, CP.DENIED 
                                        FROM TBUSER USERS
                                        INNER JOIN TBCOLDPERMISSION CP ON CP.USERID = USERS.ID
                                        WHERE CP.COLDCONNECTIONID = {0} AND CP.FIELDNAME = {1}FIELDNAME AND USERS.ID = {2}", ConnectionID, dbProvider.DBParameterPrefix(), userID);
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("FIELDNAME", field);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
        }

        public void DeleteUserPermissionsRestrictions(int userId)
        {
            // Deletes every cold permission row of the user, across all connections and fields.
            string sql = String.Format("DELETE FROM TBCOLDPERMISSION WHERE USERID = {0}", userId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Salva todas as permissões do ColdWeb que estão no parâmetro.
        /// </summary>
        /// <param name="updateList"></param>
        public void SavePermissions(List<JalvaTec.eForms.Services.Business.Cold.ColdPermissionDTO> updateList)
        {
            // Each entry describes one user, connection and field. Entries whose PermissionsLoaded
            // is false are skipped entirely.
            string sql = null;

            foreach (var userPermissions in updateList)
            {
                if (userPermissions.PermissionsLoaded)
                {
                    // ToDelete removes both the allowed and the denied row of the field, then
                    // moves on to the next entry.
                    if (userPermissions.ToDelete)
                    {
                        RemovePermission(userPermissions, false, true);
                        continue;
                    }

                    // Reads the existing rows for the user, connection and field, to decide per
                    // DENIED value whether to update, delete or insert.
                    sql = String.Format(@"SELECT * FROM TBCOLDPERMISSION WHERE USERID = {0} AND COLDCONNECTIONID = {1} AND FIELDNAME = {2}FIELDNAME", userPermissions.UserID, userPermissions.ConnectionID, dbProvider.DBParameterPrefix());
                    DataBaseParameters selectParameters = new DataBaseParameters(dbProvider);
                    selectParameters.Add("FIELDNAME", userPermissions.FieldName);

                    DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, selectParameters);

                    // The lists are joined with ";", the same separator
                    // BuildUserColdPermissionList splits on.
                    string allowedExpressionValue = BuildExpressionValue(userPermissions.AllowedList);
                    string deniedExpressionValue = BuildExpressionValue(userPermissions.DeniedList);

                    DataRow allowedRow = null;
                    DataRow deniedRow = null;

                    // Only the presence of each kind of row matters. If several rows share a
                    // DENIED value, the last one read is kept, and Convert.ToBoolean treats any
                    // nonzero DENIED as denied.
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        if (Convert.ToBoolean(dr["DENIED"])) deniedRow = dr;
                        if (!Convert.ToBoolean(dr["DENIED"])) allowedRow = dr;
                    }

                    // The denied row is handled before the allowed row. Each call updates, deletes
                    // or inserts only the rows with its own DENIED value.
                    CheckUpdateRegisters(userPermissions, deniedExpressionValue, deniedRow != null, true);
                    CheckUpdateRegisters(userPermissions, allowedExpressionValue, allowedRow != null, false);
                }
            }
        }

        /// <summary>
        /// Retorna os os usuários que não estão na lista de permissões de um campo específico.
        /// </summary>
        /// <param name="connectionID">ID da conexão que se deseja pesquisar as permissões</param>
        /// <param name="fieldName">Nome do campo desejado</param>
        /// <returns></returns>
        public DataSet FindUsersNotInPermissions(int connectionID, string fieldName, List<string> userIdsToExclude)
        {
            // KIND <> 2 leaves out profiles, so end users and groups without a row for this field
            // are returned.
            string sql = string.Format(@"SELECT ID, NAME, KIND FROM TBUSER 
                                            WHERE ID NOT IN
                                            (
			                                    SELECT  USERID
			                                    FROM    TBCOLDPERMISSION
			                                    WHERE COLDCONNECTIONID = {0} AND FIELDNAME = {1}FIELDNAME
                                            ) AND KIND <> 2", connectionID, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("FIELDNAME", fieldName);

            if (userIdsToExclude != null && userIdsToExclude.Count > 0)
            {
                // Each id is trimmed and parsed as a long before it is joined into the text, so ["
                // 4", "7"] appends AND ID NOT IN (4,7), and any non-numeric entry throws
                // FormatException before the query runs.
                sql += string.Format(" AND ID NOT IN ({0})", string.Join(",", userIdsToExclude.Select(id => long.Parse(id.Trim()))));
            }

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Existing row and non-blank expression: update. Existing row and blank expression: delete
        /// the row with this DENIED value. No row and non-blank expression: insert. No row and
        /// blank expression: nothing is written.
        /// </summary>
        private void CheckUpdateRegisters(ColdPermissionDTO userPermissions, string expression, bool hasPreviousRegister, bool denied)
        {
            if (hasPreviousRegister)
            {
                if (!string.IsNullOrWhiteSpace(expression))
                    UpdatePermission(userPermissions, expression, denied);
                else
                    RemovePermission(userPermissions, denied, false);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(expression))
                {
                    // The permission passed to InsertColdPermission has only what the insert
                    // reads: connection, field, a user carrying just the id, and the profile.
                    ColdPermission coldPermission = new ColdPermission();
                    coldPermission.ConnectionID = userPermissions.ConnectionID;
                    coldPermission.FieldName = userPermissions.FieldName;
                    coldPermission.UserComponent = new EndUserVO() { ID = userPermissions.UserID };
                    coldPermission.Profile = userPermissions.Profile;

                    InsertColdPermission(coldPermission, expression, denied);
                }
            }
        }

        /// <summary>
        /// Atualiza uma entrada da tabela TBCOLDPERMISSION
        /// </summary>
        /// <param name="userPermissions"></param>
        /// <param name="expression"></param>
        /// <param name="denied"></param>
        private void UpdatePermission(ColdPermissionDTO userPermissions, string expression, bool denied)
        {
            // Updates the expression and the profile of the single row that matches user,
            // connection, field and DENIED value.
            string sql = string.Format(@"UPDATE TBCOLDPERMISSION SET EXPRESSION = {0}EXPRESSION, PROFILEID = {0}PROFILEID WHERE USERID = {0}USERID AND COLDCONNECTIONID = {0}COLDCONNECTIONID AND FIELDNAME = {0}FIELDNAME AND DENIED = {0}DENIED", dbProvider.DBParameterPrefix());
            DataBaseParameters param = new DataBaseParameters(dbProvider);

            param.Add("EXPRESSION", expression);
            // Without a profile, PROFILEID is reset to NULL on the updated row.
            if (userPermissions.Profile != null)
                param.Add("PROFILEID", userPermissions.Profile.ID);
            else
                param.Add("PROFILEID", DBNull.Value);
            param.Add("USERID", userPermissions.UserID);
            param.Add("COLDCONNECTIONID", userPermissions.ConnectionID);
            param.Add("FIELDNAME", userPermissions.FieldName);
            // Boolean.GetHashCode returns 1 for true and 0 for false, matching the stored DENIED
            // values.
            param.Add("DENIED", denied.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Remove uma entrada da tabela TBCOLDPERMISSION
        /// </summary>
        /// <param name="userPermissions"></param>
        /// <param name="denied"></param>
        /// <param name="removeAll"></param>
        private void RemovePermission(ColdPermissionDTO userPermissions, bool denied, bool removeAll)
        {
            // FIELDNAME goes in as a parameter, while user id, connection id and the DENIED value
            // are formatted into the text.
            string sql = null;
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("FIELDNAME", userPermissions.FieldName);

            // removeAll deletes the field's allowed and denied rows together and ignores the
            // denied argument. Otherwise only the rows with the given DENIED value are deleted,
            // written as 1 or 0.
            if (removeAll)
                sql = String.Format(@"DELETE FROM TBCOLDPERMISSION WHERE USERID = {0} AND COLDCONNECTIONID = {1} AND FIELDNAME = {2}FIELDNAME", userPermissions.UserID, userPermissions.ConnectionID, dbProvider.DBParameterPrefix());
            else
                sql = String.Format(@"DELETE FROM TBCOLDPERMISSION WHERE USERID = {0} AND COLDCONNECTIONID = {1} AND FIELDNAME = {2}FIELDNAME AND DENIED = {3}", userPermissions.UserID, 
                    userPermissions.ConnectionID, dbProvider.DBParameterPrefix(), denied ? 1 : 0);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Gera a string de expressão baseada em uma lista
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private String BuildExpressionValue(List<String> list)
        {
            // null gives "", ["A", "B"] gives "A;B" and an empty list gives "".
            // CheckUpdateRegisters treats a blank result as "remove or don't insert".
            return list == null ? string.Empty : string.Join(";", list);
        }

        /// <summary>
        /// Método que verifica se dentro da tabela de usuários existe o nome escolhido
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public bool UserExists(string username)
        {
            // Compares NAME with the exact argument, so whether case matters depends on the
            // database collation, unlike FindByName, which lowers both sides.
            string sql = @"SELECT COUNT(ID) FROM TBUSER WHERE NAME = {0}USERNAME";
            DataBaseParameters dbParams = new DataBaseParameters(dbProvider);
            dbParams.Add("USERNAME", username);
            sql = String.Format(sql, dbProvider.DBParameterPrefix());

            int result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, dbParams));

            // Any count above zero means the name is taken.
            if (result > 0)
            {
                // usuario existe
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Procurar a quatidade itens que esta sendo procurado.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual int FindAllUserCount(string userName, int page, int pageSize)
        {
            // Counts end users only, KIND = 0. The {0} slot first receives the optional name
            // filter.
            string sql = @"SELECT COUNT(ID) FROM TBUSER WHERE KIND = 0 {0}";
            string filtroUsuario = string.Empty;
            DataBaseParameters dbParams = new DataBaseParameters(dbProvider);

            // The condition is true whenever userName is non-empty, including text made only of
            // spaces; "   " produces a LIKE filter of "%   %". The value is wrapped in %, so a
            // name of "ana" matches any name containing "ana", and % or _ typed by the caller act
            // as wildcards.
            if (!string.IsNullOrEmpty(userName) || !string.IsNullOrWhiteSpace(userName))
            {
                filtroUsuario = @" AND NAME LIKE {0}USERNAME ";
                dbParams.Add("USERNAME", "%" + userName + "%");
            }

            // Two passes of String.Format are needed: the first puts the filter text into the
            // template's {0}, and the second replaces the {0} that the filter itself contains with
            // the parameter prefix.
            string sqlFormatado = string.Format(sql, filtroUsuario);

            sqlFormatado = String.Format(sqlFormatado, dbProvider.DBParameterPrefix());

            int retorno = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlFormatado, dbParams));

            return retorno;
        }

        public virtual int FindAllUserCountDC(string userName, int page, int pageSize, List<int> groups)
        {
            // An empty group list returns 0 without querying, so the IN list below is never built
            // from nothing.
            if (groups.Count == 0)
                return 0;

            string gruposId = string.Join<int>(",", groups);
            // Counts users that belong to any of the listed groups. The subquery's DISTINCT means
            // a user in two of the groups is counted once, and TBUSER isn't filtered by KIND here.
            string sql = @"SELECT count(ID) FROM TBUSER where id in(select distinct USERID from TBUSERGROUP where GROUPID in(" + gruposId + ")){0}";
            string filtroUsuario = string.Empty;
            DataBaseParameters dbParams = new DataBaseParameters(dbProvider);

            if (!string.IsNullOrEmpty(userName) || !string.IsNullOrWhiteSpace(userName))
            {
                filtroUsuario = @" AND NAME LIKE {0}USERNAME";
                dbParams.Add("USERNAME", "%" + userName + "%");
            }

            string sqlFormatado = string.Format(sql, filtroUsuario);

            sqlFormatado = String.Format(sqlFormatado, dbProvider.DBParameterPrefix());

            int retorno = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlFormatado, dbParams));

            return retorno;
        }

        /// <param name="userName"></param>
        /// <param name="orderBy"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<EndUserVO> FindAllUserPaging(string userName, string orderBy, int page, int pageSize)
        {
            // The template slots are {0} for the ORDER BY text, {1} for the optional name filter
            // and {2} for the paging clause. The paging clause keeps its own {0} slots for the
            // parameter prefix.
            string sql = string.Empty;
            string filtroUsuario = string.Empty;
            string sqlPageControl = string.Empty;

            // On SQL Server, ROW_NUMBER numbers the filtered rows in the requested order, and the
            // outer filter keeps ROWNUM from (page - 1) * size + 1 through page * size. Page 3
            // with size 10 keeps ROWNUM 21 to 30.
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider)
            {
                // Para sqlserver
                sql = @"select * from (SELECT ROW_NUMBER() OVER ( ORDER BY {0}) AS ROWNUM, ID, NAME FROM TBUSER WHERE KIND = 0 {1}) AS TABLERESULT {2} ";
                sqlPageControl = @" WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            }
            else if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                // Para oracle ROWNUM em todos os registros. (Apesar de existir ROWID essa query facilita a navegação entre páginas.)
                // Entra em uma subquery para ordernar e resgatar todos item.
                sql = @"Select * From( select rownum as LINHA, ID, NAME from (select ID, NAME FROM TBUSER WHERE KIND = 0 {1} order by {0})) {2} ";
                sqlPageControl = @" WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            }
            else
            {
                // For MySQL, LIMIT takes the offset FIRSTROW and then PAGESIZE rows. For any other
                // provider, sqlPageControl stays empty and every matching row is returned.
                sql = @"select ID, NAME FROM TBUSER WHERE KIND = 0 {1} order by {0} {2}";
                if (DatabaseContext.Instance.Provider is ConnectorMySqlProvider) sqlPageControl = @" LIMIT {0}FIRSTROW, {0}PAGESIZE ";
            }

            DataBaseParameters dbParams = new DataBaseParameters(dbProvider);

            if (!string.IsNullOrEmpty(userName) || !string.IsNullOrWhiteSpace(userName))
            {
                filtroUsuario = @" AND NAME LIKE {0}USERNAME ";
                dbParams.Add("USERNAME", "%" + userName + "%");
            }

            // BuildUserOrderBy yields only ID, NAME, ASC and DESC joined by commas, so the text it
            // inserts holds no braces that could disturb the second String.Format.
            string sqlFormatado = string.Format(sql, BuildUserOrderBy(orderBy), filtroUsuario, sqlPageControl);

            sqlFormatado = String.Format(sqlFormatado, dbProvider.DBParameterPrefix());
            dbParams.Add("CURRENTPAGE", page);
            dbParams.Add("PAGESIZE", pageSize);
            // FIRSTROW is the zero-based offset: page 1 with size 20 gives 0, and page 3 gives 40.
            if (DatabaseContext.Instance.Provider is ConnectorMySqlProvider) dbParams.Add("FIRSTROW", (page - 1) * pageSize);

            DataSet dsResultado = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlFormatado, dbParams);
            List<EndUserVO> resultado = new List<EndUserVO>();

            // Each row becomes an EndUserVO with only ID and Name filled.
            foreach (System.Data.DataRow res in dsResultado.Tables[0].Rows)
            {
                resultado.Add(new EndUserVO()
                {
                    ID = GetInt(res["ID"]),
                    Name = Convert.ToString(res["NAME"]),
                });
            }

            return resultado;
        }

        public List<EndUserVO> FindAllUserPagingDC(string userName, string orderBy, int page, int pageSize, List<int> groups)
        {
            string sql = string.Empty;
            string filtroUsuario = string.Empty;
            string sqlPageControl = string.Empty;
            // The group ids are joined into the IN list with no check for an empty list, so
            // callers must pass at least one group; FindAllUserCountDC returns 0 in that case
            // without querying.
            string gruposId = string.Join<int>(",", groups);


            // Same paging scheme as FindAllUserPaging, but rows are limited to members of the
            // listed groups through slot {3}, and TBUSER isn't filtered by KIND.
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider)
            {
                // Para sqlserver
                sql = @"select * from (SELECT ROW_NUMBER() OVER ( ORDER BY {0}) AS ROWNUM, ID, NAME FROM TBUSER where id in(select distinct USERID from TBUSERGROUP where GROUPID in({3})){1}) AS TABLERESULT {2} ";
                sqlPageControl = @" WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            }
            else if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                // Para oracle ROWNUM em todos os registros. (Apesar de existir ROWID essa query facilita a navegação entre páginas.)
                // Entra em uma subquery para ordernar e resgatar todos item.
                sql = @"Select * From( select rownum as LINHA, ID, NAME from (select ID, NAME FROM TBUSER where id in(select distinct USERID from TBUSERGROUP where GROUPID in({3})){1} order by {0})) {2} ";
                sqlPageControl = @" WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            }
            else
            {
                sql = @"select ID, NAME FROM TBUSER where id in(select distinct USERID from TBUSERGROUP where GROUPID in({3})){1} order by {0} {2}";
                if (DatabaseContext.Instance.Provider is ConnectorMySqlProvider) sqlPageControl = @" LIMIT {0}FIRSTROW, {0}PAGESIZE ";
            }

            DataBaseParameters dbParams = new DataBaseParameters(dbProvider);

            if (!string.IsNullOrEmpty(userName) || !string.IsNullOrWhiteSpace(userName))
            {
                filtroUsuario = @" AND NAME LIKE {0}USERNAME ";
                dbParams.Add("USERNAME", "%" + userName + "%");
            }

            // The group id text is the fourth format argument, filling slot {3} in every template.
            string sqlFormatado = string.Format(sql, BuildUserOrderBy(orderBy), filtroUsuario, sqlPageControl, gruposId);

            sqlFormatado = String.Format(sqlFormatado, dbProvider.DBParameterPrefix());
            dbParams.Add("CURRENTPAGE", page);
            dbParams.Add("PAGESIZE", pageSize);
            // Same zero-based offset as above, (page - 1) * pageSize.
            if (DatabaseContext.Instance.Provider is ConnectorMySqlProvider) dbParams.Add("FIRSTROW", (page - 1) * pageSize);

            DataSet dsResultado = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlFormatado, dbParams);
            List<EndUserVO> resultado = new List<EndUserVO>();

            foreach (System.Data.DataRow res in dsResultado.Tables[0].Rows)
            {
                resultado.Add(new EndUserVO()
                {
                    ID = GetInt(res["ID"]),
                    Name = Convert.ToString(res["NAME"]),
                });
            }

            return resultado;
        }

        /// <summary>
        /// Monta a cláusula de ordenação da listagem paginada de usuários a partir das colunas retornadas (ID, NAME).
        /// </summary>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        private static string BuildUserOrderBy(string orderBy)
        {
            // orderBy is a comma-separated list of terms, each a column optionally followed by a
            // direction. "name desc, id" becomes "NAME DESC, ID", and "\"Name\" asc" becomes "NAME
            // ASC". A null or empty orderBy, or a trailing comma, leaves an empty term and throws
            // ArgumentException.
            List<string> terms = new List<string>();

            foreach (string term in (orderBy ?? string.Empty).Split(','))
            {
                string[] parts = term.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // A term must split into one or two words on spaces, tabs or line breaks; "NAME
                // DESC X" throws.
                if (parts.Length == 0 || parts.Length > 2)
                    throw new ArgumentException("Ordenação inválida.", "orderBy");

                // Surrounding double quotes are trimmed and case is ignored, but only ID and NAME
                // pass, because those are the columns the paging queries select.
                string column = parts[0].Trim('"').ToUpperInvariant();
                if (column != "ID" && column != "NAME")
                    throw new ArgumentException("Ordenação inválida.", "orderBy");

                string direction = parts.Length == 2 ? parts[1].ToUpperInvariant() : null;
                // Only ASC or DESC is accepted as a direction; leaving it out keeps the database's
                // default order for that column.
                if (direction != null && direction != "ASC" && direction != "DESC")
                    throw new ArgumentException("Ordenação inválida.", "orderBy");

                terms.Add(direction == null ? column : column + " " + direction);
            }

            return string.Join(", ", terms);
        }

        /// <summary>
        /// Busca os grupos cadastrados que correspondem aos grupos do AD informados.
        /// </summary>
        public List<UserGroupVO> FindADMatchingGroups(List<string> adGroups)
        {
            // Looks up KIND 1 rows whose NAME equals one of the given names, 50 names per query.
            // Names that match nothing are skipped, and an empty list returns an empty list.
            List<UserGroupVO> groups = new List<UserGroupVO>();
            int skip = 0;
            int take = 50;

            var query = adGroups.Skip(skip).Take(take);

            while (query.Any())
            {
                // Parameters and their names are rebuilt for each batch, so NAME_0 through NAME_49
                // are reused from batch to batch.
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                List<string> parameterNames = new List<string>();
                int index = 0;

                foreach (string adGroup in query)
                {
                    // The prefix is added here by hand because this SQL isn't passed through
                    // String.Format; with prefix @, two names give "@NAME_0,@NAME_1".
                    parameterNames.Add(dbProvider.DBParameterPrefix() + "NAME_" + index.ToString());
                    parameters.Add("NAME_" + index.ToString(), adGroup);
                    index++;
                }

                string groupsOnQuery = string.Join(",", parameterNames);
                // SELECT * gives MountUser every column it may read, and KIND = 1 ensures the rows
                // can be cast to UserGroupVO.
                string sql = "SELECT * FROM TBUSER WHERE KIND = 1 AND NAME IN (" + groupsOnQuery + ")";

                DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    UserComponent groupUser = MountUser(row);
                    groups.Add((UserGroupVO)groupUser);
                }

                skip += take;
                query = adGroups.Skip(skip).Take(take);
            }

            return groups;
        }

        public List<int> GroupListHasAnyJobPermission(IEnumerable<int> groupIdList)
        {
            List<int> jobIdList = new List<int>();
            int skip = 0;
            int take = 50;

            // Each id is wrapped in single quotes, so ids 3 and 8 become '3','8' in the IN list.
            // The sequence is enumerated again on every pass, so a lazily computed IEnumerable is
            // recomputed each time.
            var query = groupIdList.Select(x => string.Format("'{0}'", x)).Skip(skip).Take(take);

            while (query.Any())
            {
                string jobs = string.Join(",", query);
                // Only rows with DENIED = 0 are read, so group deny rows don't remove a job here.
                // DISTINCT works within one batch, so a job granted to groups in two different
                // batches is added to the list twice.
                string sql = "SELECT DISTINCT J.ID FROM TBMONITORPERMISSION \r\n                                INNER JOIN TBNDDJOB J ON TBMONITORPERMISSION.NDDJOBID = J.ID \r\n                                LEFT OUTER JOIN TBNDDLINKCOMPONENT C ON J.NDDLINKCOMPONENTID = C.ID \r\n                                WHERE (USERID IN (" + jobs + ") \r\n                                AND DENIED = 0)";

                DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

                foreach (DataRow row in result.Tables[0].Rows)
                {
                    jobIdList.Add(Convert.ToInt32(row["ID"]));
                }

                skip += take;
                query = groupIdList.Select(x => string.Format("'{0}'", x)).Skip(skip).Take(take);
            }

            return jobIdList;
        }


        /// <summary>
        /// Retorna todos os perfis que estão vinculados a um usuário
        /// </summary>
        /// <param name="userID">ID do usuário</param>
        /// <returns></returns>
        public List<UserMonitorPermissionDTO> FindUserMonitorPermissions(int userID)
        {
            List<UserMonitorPermissionDTO> users = new List<UserMonitorPermissionDTO>();

            // Reads only the user's own monitor permission rows, not those of its groups.
            // PROFILENAME comes from a LEFT JOIN, so it is NULL when there is no profile.
            string sql = @"SELECT MP.USERID, MP.NDDJOBID, JOB.JOBNAME, MP.DENIED, MP.PROFILEID, PROF.NAME PROFILENAME FROM TBMONITORPERMISSION MP
                                                    INNER JOIN TBNDDJOB JOB ON MP.NDDJOBID = JOB.ID
                                                    LEFT JOIN TBUSER PROF ON MP.PROFILEID = PROF.ID
                                                    WHERE USERID = {0}USERID ";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("USERID", userID);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return users;
            }
            else
            {
                foreach (System.Data.DataRow res in ds.Tables[0].Rows)
                {
                    long? profileID = null; ;
                    string profileName = null;

                    // This variable holds the job id read from NDDJOBID, and it is passed as the
                    // DTO's second argument.
                    long dbUserID = Convert.ToInt64(res["NDDJOBID"]);
                    string jobName = Convert.ToString(res["JOBNAME"]);
                    // Convert.ToBoolean treats any nonzero DENIED as true.
                    bool denied = Convert.ToBoolean(res["DENIED"]);

                    // A NULL PROFILEID turns into an empty string, so profileID and profileName
                    // stay null for rows without a profile.
                    string strProfileID = (res["PROFILEID"]).ToString();

                    if (!string.IsNullOrWhiteSpace(strProfileID))
                    {
                        profileID = Convert.ToInt64(strProfileID);
                        profileName = Convert.ToString(res["PROFILENAME"]);
                    }

                    // The DTO gets the method's userID, which equals the row's USERID because of
                    // the WHERE clause.
                    UserMonitorPermissionDTO user = new UserMonitorPermissionDTO(userID, dbUserID, jobName, denied, profileID, profileName);

                    users.Add(user);

                }

                return users;
            }
        }

        /// <summary>
        /// Retorna todos os perfis do Cold que estão vinculados a um usuário
        /// </summary>
        /// <param name="userID">ID do usuário</param>
        /// <returns></returns>
        public virtual List<UserColdProfileDTO> FindUserColdProfiles(int userID)
        {
            List<UserColdProfileDTO> userColdProfiles = new List<UserColdProfileDTO>();

            // DISTINCT over connection, profile and metadata collapses the per-field rows into one
            // row per connection and profile pair, so a connection with rows under two profiles
            // yields two entries. The inner joins drop permission rows whose connection is missing
            // from TBCONNECTION or TBCOLDCONNECTION.
            string sql = @"SELECT DISTINCT CP.COLDCONNECTIONID, CONN.NAME COLDNAME, CP.PROFILEID, PROF.NAME PROFILENAME, COLD.METADATAFILE FROM TBCOLDPERMISSION CP
                            INNER JOIN TBCONNECTION CONN ON CP.COLDCONNECTIONID = CONN.ID
							INNER JOIN TBCOLDCONNECTION COLD ON CP.COLDCONNECTIONID = COLD.ID
                            LEFT JOIN TBUSER PROF ON CP.PROFILEID = PROF.ID
                            WHERE USERID = {0}USERID ";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("USERID", userID);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return userColdProfiles;
            }
            else
            {
                foreach (System.Data.DataRow res in ds.Tables[0].Rows)
                {
                    long? profileID = null; ;
                    string profileName = null;

                    long connectionId = Convert.ToInt64(res["COLDCONNECTIONID"]);
                    string connectionName = Convert.ToString(res["COLDNAME"]);
                    string strProfileID = (res["PROFILEID"]).ToString();
                    string metadataFile = (res["METADATAFILE"]).ToString();

                    // A NULL PROFILEID reads as an empty string, which leaves profileID and
                    // profileName null.
                    if (!string.IsNullOrWhiteSpace(strProfileID))
                    {
                        profileID = Convert.ToInt64(strProfileID);
                        profileName = Convert.ToString(res["PROFILENAME"]);
                    }

                    UserColdProfileDTO user = new UserColdProfileDTO(userID, connectionId, connectionName, profileID, profileName, metadataFile, false, false);

                    userColdProfiles.Add(user);

                }

                return userColdProfiles;
            }
        }

        public DataSet FindUserMonitorJobsAllowed(int userID)
        {
            StringBuilder sql;
            DataBaseParameters parameters;

            // The first query reads only the user's own allowed jobs, without the PROFILEID and
            // CONFIGXML columns that FindUserMonitorJobs returns.
            sql = new StringBuilder(@"SELECT DISTINCT J.ID, JOBNAME AS NAME, J.KIND, THREADID, EVENTEXECUTORID, INPUTCONNECTIONID, OUTPUTID, 1 AS SORTER FROM TBMONITORPERMISSION
                                                    INNER JOIN TBNDDJOB J ON TBMONITORPERMISSION.NDDJOBID = J.ID
                                                    LEFT OUTER JOIN TBNDDLINKCOMPONENT C ON J.NDDLINKCOMPONENTID = C.ID
                                                    WHERE (USERID = {0}USERID AND DENIED = 0) ");

            parameters = new DataBaseParameters();

            parameters.Add("USERID", userID);

            sql.Append(" ORDER BY JOBNAME ASC");

            string formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters);
            // If the user has any direct grant, that result is returned and group grants aren't
            // consulted.
            if (result.Tables[0].Rows.Count > 0) return result;

            parameters = null;

            parameters = new DataBaseParameters();

            parameters.Add("USERID", userID);

            // The ORDER BY is cut off so the group clause can be appended after the WHERE, and it
            // is added back at the end.
            sql.Replace(" ORDER BY JOBNAME ASC", string.Empty);
            formatedSql = string.Empty;

            List<UserGroupVO> groups = FindUserGroups(userID);
            // The group clause has the same form as AppendGroupConditions. With no groups, the
            // second query is the same as the first and returns its empty result again.
            if (groups.Count > 0)
            {
                sql.Append(" OR (((");

                for (int i = 0; i < groups.Count; ++i)
                {
                    parameters.Add("USERID_" + i.ToString(), groups[i].ID);

                    if (i > 0) sql.Append(" OR ");

                    sql.Append(" USERID = {0}USERID_" + i.ToString());
                }

                parameters.Add("USERID2", userID);

                sql.Append(") AND DENIED = 0) AND (SELECT COUNT(USERID) FROM TBMONITORPERMISSION WHERE USERID = {0}USERID2 AND NDDJOBID = J.ID AND DENIED = 1) = 0)");
            }

            sql.Append(" ORDER BY JOBNAME ASC");

            formatedSql = string.Format(sql.ToString(), dbProvider.DBParameterPrefix());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, formatedSql, parameters) ;
        }

        /// <summary>
        /// Retorna a lista de todos os perfis disponíveis no sistema
        /// </summary>
        /// <returns></returns>
        public List<UserProfileVO> GetUserProfileList()
        {
            List<UserProfileVO> profilesList = new List<UserProfileVO>();

            // Profiles are built from ID and NAME only; unlike MountUser, CONFIGXML isn't read, so
            // Config keeps whatever UserProfileVO sets by default.
            string sql = "SELECT ID, NAME FROM TBUSER WHERE KIND = 2";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return profilesList;
            }
            else
            {
                foreach (System.Data.DataRow res in ds.Tables[0].Rows)
                {
                    UserProfileVO profile = new UserProfileVO();

                    profile.ID = Convert.ToInt32(res["ID"]);
                    profile.Name = Convert.ToString(res["NAME"]);

                    profilesList.Add(profile);
                }

                return profilesList;
            }

        }

        /// <summary>
        /// Método que remove todas as permissões do e-Monitor do determinado usuário.
        /// </summary>
        /// <param name="userId">ID do usuário</param>
        public void DeleteMonitorPermissions(int userId)
        {
            // Removes every monitor permission row of the user, allowed and denied.
            string sql = string.Format("DELETE FROM TBMONITORPERMISSION WHERE USERID = {0}USERID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add("USERID", userId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Salva a lista de permissões do e-Monitor
        /// </summary>
        /// <param name="monitorPermissions">Lita de permissões do monitor</param>
        public void SaveMonitorPermissions(List<UserMonitorPermissionDTO> monitorPermissions)
        {
            // Inserts one row per DTO and doesn't remove existing rows first;
            // DeleteMonitorPermissions clears a user's rows.
            string sql = string.Format(@"INSERT INTO TBMONITORPERMISSION (USERID, NDDJOBID, DENIED, PROFILEID)
                                            VALUES({0}USERID, {0}NDDJOBID, {0}DENIED, {0}PROFILEID)", dbProvider.DBParameterPrefix());
            foreach (UserMonitorPermissionDTO monitorPermission in monitorPermissions)
            {
                DataBaseParameters parameters = new DataBaseParameters();

                parameters.Add("USERID", monitorPermission.UserID);
                parameters.Add("NDDJOBID", monitorPermission.JobId);
                // Boolean.GetHashCode gives 1 for true and 0 for false.
                parameters.Add("DENIED", monitorPermission.Denied.GetHashCode());
                if (monitorPermission.ProfileID.HasValue)
                {
                    parameters.Add("PROFILEID", monitorPermission.ProfileID.Value);
                }
                else
                {
                    parameters.Add("PROFILEID", null);
                }
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

        /// <summary>
        /// Faz um update dos perfis do Cold para cada conexão que o usuário faz parte.
        /// </summary>
        /// <param name="coldProfiles">Lista com a associação entre usuário e perfil</param>
        public void UpdateColdProfiles(List<UserColdProfileDTO> coldProfiles)
        {
            // Sets the profile on every row of the user for the connection, across all fields and
            // both DENIED values.
            string sql = string.Format(@"UPDATE TBCOLDPERMISSION SET PROFILEID = {0}PROFILEID WHERE USERID = {0}USERID AND COLDCONNECTIONID = {0}COLDCONNECTIONID", dbProvider.DBParameterPrefix());

            foreach (UserColdProfileDTO item in coldProfiles)
            {
                DataBaseParameters parameters = new DataBaseParameters();

                if (item.ProfileID.HasValue)
                {
                    parameters.Add("PROFILEID", item.ProfileID.Value);
                }
                else
                {
                    parameters.Add("PROFILEID", null);
                }
                parameters.Add("USERID", item.UserID);
                parameters.Add("COLDCONNECTIONID", item.ColdId);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

        /// <summary>
        /// Insere as permissões do Cold para cada conexão que o usuário faz parte.
        /// </summary>
        /// <param name="coldProfiles">Lista com a associação entre usuário e perfil</param>
        public void InsertColdProfiles(List<UserColdProfileDTO> coldProfiles)
        {
            string sql = string.Format(@"INSERT INTO TBCOLDPERMISSION (USERID, COLDCONNECTIONID, FIELDNAME, EXPRESSION, DENIED, PROFILEID)
                                            VALUES({0}USERID, {0}COLDCONNECTIONID, {0}FIELDNAME, {0}EXPRESSION, {0}DENIED, {0}PROFILEID)", dbProvider.DBParameterPrefix());

            // LoadFields reads the DTO's Metadata into metadata.fields, and only fields marked
            // Allowable get permission rows.
            foreach (UserColdProfileDTO coldProfile in coldProfiles)
            {
                ColdMetadataVO metadata = new ColdMetadataVO();
                metadata.LoadFields(coldProfile.Metadata, false);
                var metadataFields = metadata.fields.Where(x => x.Allowable);

                if (metadataFields.Any())
                {
                    foreach (var field in metadataFields)
                    {
                        DataBaseParameters parameters = new DataBaseParameters();

                        parameters.Add("USERID", coldProfile.UserID);
                        parameters.Add("COLDCONNECTIONID", coldProfile.ColdId);
                        parameters.Add("FIELDNAME", field.name);
                        // GiveTotalPermissions stores "*" as the expression; otherwise EXPRESSION
                        // is NULL.
                        if (coldProfile.GiveTotalPermissions)
                        {
                            parameters.Add("EXPRESSION", "*");
                        }
                        else
                        {
                            parameters.Add("EXPRESSION", System.DBNull.Value);
                        }
                        parameters.Add("DENIED", 0);
                        if (coldProfile.ProfileID.HasValue)
                        {
                            parameters.Add("PROFILEID", coldProfile.ProfileID.Value);
                        }
                        else
                        {
                            parameters.Add("PROFILEID", System.DBNull.Value);
                        }
                        DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                    }
                }
                else
                {
                    // When the metadata has no allowable field, a single row with FIELDNAME " "
                    // and a NULL expression is inserted, so the user, connection and profile link
                    // still exists in TBCOLDPERMISSION, the table FindUserColdProfiles reads that
                    // link from.
                    DataBaseParameters parameters = new DataBaseParameters();

                    parameters.Add("USERID", coldProfile.UserID);
                    parameters.Add("COLDCONNECTIONID", coldProfile.ColdId);
                    parameters.Add("FIELDNAME", " ");
                    parameters.Add("EXPRESSION", System.DBNull.Value);
                    parameters.Add("DENIED", 0);
                    if (coldProfile.ProfileID.HasValue)
                        parameters.Add("PROFILEID", coldProfile.ProfileID.Value);
                    else
                        parameters.Add("PROFILEID", System.DBNull.Value);

                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                }


            }
        }

        /// <summary>
        /// Verifica se existe algum perfil cadastrado no sistema
        /// </summary>
        /// <returns></returns>
        public bool ExistsProfiles()
        {
            // Any KIND 2 row counts as a profile.
            string sql = "SELECT COUNT(*) FROM TBUSER WHERE KIND = 2";

            int result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql));

            if (result > 0)
            {
                // existe
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Remove as entradas da TBCOLDPERMISSION que utilizam as conexões passadas por parâmetro, e 
        /// que o userID está no userColdProfiles
        /// </summary>
        /// <param name="userColdProfiles"></param>
        public void DeleteColdConnectionOfUser(List<UserColdProfileDTO> userColdProfiles)
        {
            foreach (UserColdProfileDTO coldProfile in userColdProfiles)
            {
                // Deletes every field row of the user on the connection, allowed and denied, with
                // one statement per DTO.
                string sql = String.Format(@"DELETE FROM TBCOLDPERMISSION WHERE USERID = {0} AND COLDCONNECTIONID = {1}", coldProfile.UserID, coldProfile.ColdId);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
        }

        /// <summary>
        /// Busca os usuários que estão associados ao CertID que foi solicitado.
        /// </summary>
        /// <param name="certId"></param>
        /// <returns></returns>
        public List<long> GetPermissionedUserIdsByCertId(string certId)
        {
            List<KeyValuePair<long, short>> userIds = new List<KeyValuePair<long, short>>();
            List<KeyValuePair<long, short>> groupIds = new List<KeyValuePair<long, short>>();

            // The first SELECT returns end users (KIND 0) with their own permission rows on jobs
            // whose CERTNAME matches, marked as kind 0 and keeping DENIED. The second returns
            // members of groups that hold an allowed row on such jobs, marked as kind 1 with
            // DENIED 0. A job qualifies only when the TBTHREADJOB row matched through its THREADID
            // or ENTRYEXECUTORID has a non-NULL INSTANCEID.
            string sql = @"SELECT USERID, DENIED, 0 KIND
                        FROM TBMONITORPERMISSION TP
                        INNER JOIN TBUSER TU ON TU.ID = TP.USERID AND KIND = 0
                        WHERE TP.NDDJOBID IN (
                            SELECT JOB.ID FROM TBNDDJOB JOB WHERE JOB.CERTNAME = " + dbProvider.DBParameterPrefix() + "CERTID1 AND (" +
                            @"SELECT INSTANCEID FROM TBTHREADJOB WHERE ID IN (THREADID, ENTRYEXECUTORID)) IS NOT NULL)
                        UNION
                        SELECT USERID, 0 DENIED, 1 KIND
                        FROM TBUSERGROUP
                        WHERE GROUPID IN (
                            SELECT USERID FROM TBMONITORPERMISSION WHERE USERID IN (
                                SELECT ID FROM TBUSER WHERE KIND = 1) AND NDDJOBID IN (" +
                                    @"SELECT JOB.ID FROM TBNDDJOB JOB 
                                    WHERE JOB.CERTNAME = " + dbProvider.DBParameterPrefix() + @"CERTID2
                                    AND (SELECT INSTANCEID FROM TBTHREADJOB WHERE ID IN (THREADID, ENTRYEXECUTORID)) IS NOT NULL
                                ) 
                            AND DENIED = 0
                        )";

            DataBaseParameters parameters = new DataBaseParameters();
            // The text names two separate placeholders, CERTID1 and CERTID2, so the same
            // certificate id is added under both names.
            parameters.Add("CERTID1", certId);
            parameters.Add("CERTID2", certId);

            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Columns are read by position: 0 is USERID, 1 is DENIED and 2 is the kind
                    // marker that tells direct rows from group-derived rows.
                    if (Convert.ToInt16(row[2]) == 0)
                        userIds.Add(new KeyValuePair<long, short>(Convert.ToInt64(row[0]), Convert.ToInt16(row[1])));
                    else
                        groupIds.Add(new KeyValuePair<long, short>(Convert.ToInt64(row[0]), Convert.ToInt16(row[1])));
                }
            }

            // A user with a direct deny is removed from the group-derived list, so a personal deny
            // overrides a grant that comes through a group.
            userIds.Where(x => x.Value == 1).Select(x => x.Key).ToList().ForEach(x => groupIds.RemoveAll(y => x == y.Key));

            // The result is the direct allows plus the remaining group members, without repeats.
            // With direct rows (5, deny) and (6, allow) and group members 5 and 7, the result is 6
            // and 7. A user with both a direct allow and a direct deny on jobs under the same
            // certificate is still returned through the allow.
            return userIds.Where(x => x.Value == 0).Select(x => x.Key).Union(groupIds.Select(x => x.Key)).Distinct().ToList();
        }
    }
}
