/*
 * Oracle client driver that, after the standard parameter setup, retypes string CLOB parameters as
 * NClob so long text is bound as a national character large object.
 */
namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.OracleStrategy
{
    using global::NHibernate.Driver;
    using System.Data;
    using global::NHibernate.SqlTypes;
    using System.Data.OracleClient;

    public class ExtendedOracleDriver : OracleClientDriver
    {
        protected override void InitializeParameter(System.Data.Common.DbParameter dbParam, string name, SqlType sqlType)
        {
            base.InitializeParameter(dbParam, name, sqlType);

            if (sqlType is StringClobSqlType)
            {
                ((OracleParameter)dbParam).OracleType = OracleType.NClob;
            }
        }
    }
}
