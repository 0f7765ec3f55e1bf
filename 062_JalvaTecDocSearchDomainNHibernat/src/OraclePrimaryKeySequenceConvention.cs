/*
 * Makes each mapped identifier take its values from a sequence named after the table; e.g. table
 * REQUESTS uses REQUESTS_SEQ.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class OraclePrimaryKeySequenceConvention : IIdConvention
    {
        public string TableName { get; set; }

        public OraclePrimaryKeySequenceConvention(string tableName)
        {
            TableName = tableName;
        }

        public void Apply(IIdentityInstance instance)
        {
            // The name is built from the table name given to the constructor.
            instance.GeneratedBy.Sequence(TableName + "_SEQ");
        }
    }
}
