/*
 * Hands out the next number of a contingency series and stamps that number and the series onto an
 * automate row. It does this in three statements on the caller's shared connection and
 * transaction: a locked read, an increment and an automate update.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.ContingencySeries;
using JalvaTec.eForms.Services.DAO.Core;
using System;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLContingencySeriesDAOImpl : AbstractContingencySeriesDAOImpl
    {
        public override long GetCurrentNumber(ContingencySerieVO serie, long automateID)
        {           
            string sql = "select currentnumber from tbcontingencyseries with (updlock) where id = @ID"; //updlock para travar cada linha que o modulo ler com o update e
            DataBaseParameters pars = new DataBaseParameters(dbProvider);
            pars.Add("ID", serie.Id);

            // The value read is the number handed out, and the stored counter moves one past it: a
            // row holding 41 returns 41 and is left at 42.
            long number = Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, pars));

            // The lock from the select above lasts until the transaction ends, so the read and
            // this update act as one step: a second caller blocks, then reads the advanced value.
            sql = "update tbcontingencyseries set currentnumber = @CURR where id = @ID";
            pars.Clear();
            pars.Add("CURR", number + 1);
            pars.Add("ID", serie.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, pars, false);

            // Unlike the two statements above, which hard-code @, this one takes the parameter
            // prefix from the provider through string.Format.
            sql = "update tbautomate set DOCUMENTNUMBER = {0}DOCUMENTNUMBER, SERIE = {0}SERIE WHERE ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            pars.Clear();
            pars.Add("DOCUMENTNUMBER", number);
            // SERIE receives the series text from ContingencySerie, while the series row itself
            // was located by Id.
            pars.Add("SERIE", serie.ContingencySerie);
            pars.Add("ID", automateID);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, pars, false);
            return number;
        }
    }
}
