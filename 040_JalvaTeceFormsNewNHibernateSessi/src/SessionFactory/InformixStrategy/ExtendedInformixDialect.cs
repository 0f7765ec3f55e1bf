/*
 * Informix dialect that reports support for limit, offset and parameterised limits, so NHibernate
 * pages in SQL; the companion driver rewrites the resulting skip ? and first ? placeholders.
 */
namespace JalvaTec.eForms.New.NHibernateSessionFactory.SessionFactory.InformixStrategy
{
    using global::NHibernate.Dialect;
    public class ExtendedInformixDialect : InformixDialect1000
    {
        public override bool SupportsLimit
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsVariableLimit
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsLimitOffset
        {
            get
            {
                return true;
            }
        }			
    }
}
