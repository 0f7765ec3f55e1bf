using System.Data;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the WayProcess DAO: the shared SQL of AbstractWayProcessDAOImpl, with the
    /// table lookup in the current schema's catalogue and the master table keyed by AUTO_INCREMENT where
    /// the base class uses a generator and a trigger.
    /// </summary>
    public class MySqlWayProcessDAOImpl : AbstractWayProcessDAOImpl
    {
        public override bool FindWayTable(string tableName)
        {
            string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND UPPER(TABLE_NAME) = " + dbProvider.DBParameterPrefix() + "TABLENAME";
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("TABLENAME", tableName.ToUpper(), ParameterDirection.Input, DbType.String));
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters)) > 0;
        }

        /// <summary>
        /// The master table: ID, HASHCODE, JOBID, CREATEDATE and one column per field that is not a
        /// sequence number, with the hash code and group indexes.
        /// </summary>
        public override void CreateMasterWayTable(WayConnectionVO way)
        {
            string name = way.MasterTableName.ToUpper();
            StringBuilder create = new StringBuilder("CREATE TABLE " + name + " (ID BIGINT AUTO_INCREMENT NOT NULL PRIMARY KEY, HASHCODE INTEGER NOT NULL, JOBID BIGINT NOT NULL, CREATEDATE DATE NOT NULL");
            StringBuilder index = new StringBuilder("CREATE INDEX " + name + "_GROUPIDX ON " + name + " (");

            foreach (TORRELIOWayFieldVO field in way.WayFields)
            {
                if (field.FieldType == WayFieldType.PrintSequence || field.FieldType == WayFieldType.Counter) continue;

                create.Append(", ").Append(field.ColumnName.ToUpper());
                index.Append(field.ColumnName.ToUpper()).Append(",");
                switch (field.DataType)
                {
                    case DataTypeEnum.Number:
                        create.Append(" BIGINT NOT NULL");
                        break;
                    case DataTypeEnum.Date:
                        create.Append(" DATE NOT NULL");
                        break;
                    case DataTypeEnum.String:
                        create.Append(" VARCHAR(255) NOT NULL");
                        break;
                }
            }

            create.Append(", FOREIGN KEY (JOBID) REFERENCES TBNDDJOB(ID))");
            index.Append("CREATEDATE)");

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, create.ToString());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, "CREATE INDEX " + name + "_HASHCODEIDX ON " + name + " (HASHCODE)");
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, index.ToString());
        }
    }
}
