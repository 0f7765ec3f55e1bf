/*
 * Stores validator users and validation records in the Users and Validations tables. Passwords are
 * encrypted with Cryptography.DefaultKey before they are written and decrypted when a user is read
 * back, so ValidatorUserVO always holds the plain password. Unlike the way DAO, the SQL text uses
 * literal @ parameter names instead of the provider's prefix, and the parameters are created under
 * the same @ names.
 */
using JalvaTec.Security;
using System;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.WebValidator;
using System.Data;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
    public class AbstractWebValidatorDAOImpl : AbstractDAOImpl, IWebValidatorDAO
    {
        #region IWebValidatorDAO Membros

        public void InsertValidatorUser(ValidatorUserVO user)
        {
            string sql = "INSERT INTO Users(CNPJ,Name,IE,Password) VALUES(@CNPJ,@Name,@IE,@Password)";

            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("@CNPJ", user.CNPJ, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("@Name", user.Name, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("@IE", user.IE, ParameterDirection.Input, DbType.String));

            // The encrypted text is what gets stored. BuildValidatorUserVO reverses it with the
            // same key.
            string encryptedPassword = Cryptography.Encrypt(Cryptography.DefaultKey, user.Password);
            parameters.Add(dbProvider.CreateParameter("@Password", encryptedPassword, ParameterDirection.Input, DbType.String));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void UpdateValidatorUser(ValidatorUserVO user)
        {
            // Every column is rewritten, including Password, so the caller must pass the current
            // plain password even when it has not changed.
            string sql = "UPDATE Users SET CNPJ=@CNPJ,Name=@Name,IE=@IE,Password=@Password WHERE ID = @ID";

            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("@ID", user.Id, ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter("@CNPJ", user.CNPJ, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("@Name", user.Name, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("@IE", user.IE, ParameterDirection.Input, DbType.String));

            string encryptedPassword = Cryptography.Encrypt(Cryptography.DefaultKey, user.Password);
            parameters.Add(dbProvider.CreateParameter("@Password", encryptedPassword, ParameterDirection.Input, DbType.String));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void DeleteValidatorUser(long userId)
        {
            string sql = "DELETE FROM Users WHERE ID = @ID";

            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("@ID", userId, ParameterDirection.Input, DbType.Int64));

            // The delete is not checked. An ID that matches no row simply affects nothing.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public ValidatorUserVO FindValidatorUserByCNPJ(string cnpj)
        {
            string sql = "SELECT * FROM Users WHERE CNPJ = @CNPJ";

            DataBaseParameters parameters = new DataBaseParameters();

            parameters.Add(dbProvider.CreateParameter("@CNPJ", cnpj, ParameterDirection.Input, DbType.String));

            DataSet resultDS = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // Only the first matching row is used, and null means no user has this CNPJ.
            if (resultDS.Tables[0].Rows.Count > 0)
                return BuildValidatorUserVO(resultDS.Tables[0].Rows[0]);
            else
                return null;
        }

        public void InsertValidation(ValidationVO validation)
        {
            string sql = "INSERT INTO Validations(Date,FileContent,Succeeded,UserID) VALUES(@Date,@FileContent,@Succeeded,@UserID)";

            DataBaseParameters parameters = new DataBaseParameters();

            // The value is bound as DbType.Date.
            parameters.Add(dbProvider.CreateParameter("@Date", validation.Date, ParameterDirection.Input, DbType.Date));
            parameters.Add(dbProvider.CreateParameter("@FileContent", validation.FileContent, ParameterDirection.Input, DbType.String));
            parameters.Add(dbProvider.CreateParameter("@Succeeded", validation.Succeeded, ParameterDirection.Input, DbType.Boolean));
            parameters.Add(dbProvider.CreateParameter("@UserID", validation.UserId, ParameterDirection.Input, DbType.Int64));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Converts the columns with Convert, so the result does not depend on the exact column
        /// types the Users table uses.
        /// </summary>
        private ValidatorUserVO BuildValidatorUserVO(DataRow dataRow)
        {
            ValidatorUserVO ret = new ValidatorUserVO();

            ret.Id = Convert.ToInt64(dataRow["ID"]);
            ret.CNPJ = Convert.ToString(dataRow["CNPJ"]);
            ret.Name = Convert.ToString(dataRow["Name"]);
            ret.IE = Convert.ToString(dataRow["IE"]);

            string pwd = Convert.ToString(dataRow["Password"]);
            // The stored password is decrypted here, so callers compare against or show the plain
            // value.
            ret.Password = Cryptography.Decrypt(Cryptography.DefaultKey, pwd);

            return ret;
        }
        #endregion
    }
}
