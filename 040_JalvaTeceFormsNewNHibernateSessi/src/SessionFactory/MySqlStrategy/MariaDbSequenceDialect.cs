namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.MySqlStrategy
{
    using global::NHibernate.Dialect;

    /// <summary>
    /// MySQL dialect for MariaDB (10.3 and later), whose sequences give the ids of the tables that draw them
    /// (setup/schema/eforms_sequences.sql).
    /// </summary>
    public class MariaDbSequenceDialect : MySQLDialect
    {
        public override bool SupportsSequences
        {
            get { return true; }
        }

        public override string GetSequenceNextValString(string sequenceName)
        {
            return "SELECT NEXTVAL(" + sequenceName + ")";
        }

        public override string GetSelectSequenceNextValString(string sequenceName)
        {
            return "NEXTVAL(" + sequenceName + ")";
        }
    }
}
