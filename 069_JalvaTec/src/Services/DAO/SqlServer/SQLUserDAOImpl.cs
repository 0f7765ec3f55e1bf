/*
 * Inserts a user or group row into TBUSER on SQL Server and reads back the new identity in the
 * same batch. End users also get an encrypted password, flags and a department. Groups get their
 * member rows written through the inherited InsertGroupUsers once the new ID is known.
 */
using System;
using System.Data;

using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;

using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAO.Core;
using static JalvaTec.eForms.VO.Util.CoreUtil;

namespace JalvaTec.Services.DAO.SqlServer
{
    internal class SQLUserDAOImpl : AbstractUserDAOImpl
    {

       
        public override void InsertUser(UserComponent user)
        {
            // {0} is filled with the provider's parameter prefix, while CreateParameter below
            // takes the bare names. SCOPE_IDENTITY returns the identity made in this scope, so
            // inserts done elsewhere, such as by triggers, do not change the ID read back.
            string sql = string.Format("INSERT INTO TBUSER (NAME, KIND, ISADMIN, \"PASSWORD\", CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID, EMAIL)\r\n" +
                                                                "                            VALUES ({0}NAME, {0}KIND, {0}ISADM, {0}PWD, {0}CHANGEPWD, {0}TABMONITOR, {0}CONFIGXML, {0}ISMASTER, {0}DEPARTMENTID, {0}EMAIL);\r\n" +
                                                                "                            SELECT CONVERT(bigint,SCOPE_IDENTITY())", dbProvider.DBParameterPrefix());
            // These defaults stay in place for groups and any kind other than User: no password,
            // flags zero and no department.
            string pwd = null;
            Int16 chgpwd = 0;
            Int16 tabmon = 0;
            Int16 adm = 0;
            Int16 master = 0;
            int deptId = 0;

            if (user.IsAdmin)
                adm = 1;

            if (user.IsMaster)
                master = 1;

            if (user.Kind == UserComponentKindEnum.User)
            {
                EndUserVO endUser = (EndUserVO)user;
                // Encrypts in place on the caller's object, so after the insert endUser.Password
                // holds the encrypted text. Inserting the same object again would encrypt it a
                // second time.
                endUser.Password = JalvaTec.Security.Cryptography.Encrypt(JalvaTec.Security.Cryptography.DefaultKey, endUser.Password);
                pwd = endUser.Password;
                chgpwd = (Int16)(endUser.ChangePwd ? 1 : 0);
                tabmon = Convert.ToInt16(endUser.TabMonitor);
                deptId = endUser.DepartmentId;
            }

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add(dbProvider.CreateParameter("NAME", user.Name, ParameterDirection.Input, DbType.String));
            // For an enum, GetHashCode yields its underlying numeric value, and that number is
            // what KIND stores.
            parameters.Add(dbProvider.CreateParameter("KIND", user.Kind.GetHashCode(), ParameterDirection.Input, DbType.Int16));
            parameters.Add(dbProvider.CreateParameter("ISADM", adm, ParameterDirection.Input, DbType.Int16));
            parameters.Add(dbProvider.CreateParameter("PWD", pwd, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("CHANGEPWD", chgpwd, ParameterDirection.Input, DbType.Int16));
            parameters.Add(dbProvider.CreateParameter("TABMONITOR", tabmon, ParameterDirection.Input, DbType.Int16));
            parameters.Add("CONFIGXML", Serialize(user.Config));
            parameters.Add(dbProvider.CreateParameter("ISMASTER", master, ParameterDirection.Input, DbType.Int16));
            // A department ID of 0 or below is written as NULL.
            parameters.Add("DEPARTMENTID", deptId > 0 ? deptId : (object)null);
            parameters.Add(dbProvider.CreateParameter("EMAIL", user.Email, ParameterDirection.Input, DbType.String));
            // The identity comes back as bigint, and Convert.ToInt32 throws OverflowException once
            // it exceeds the int range.
            int id = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters));

            user.ID = id;


            if (user.Kind == UserComponentKindEnum.Group)
            {
                // The cast refers to the same object as user, so group.ID already equals id. The
                // member rows are inserted only after that ID is set.
                UserGroupVO group = (UserGroupVO)user;
                group.ID = id;
                InsertGroupUsers(group.GroupComponents, group);
            }

        }

    }
}
