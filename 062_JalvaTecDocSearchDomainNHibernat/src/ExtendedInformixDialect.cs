/*
 * Informix dialect that reports support for limits, parameterized limits and offsets, so paging
 * can run in SQL; ExtendedInformixDriver inlines the resulting skip and first placeholders.
 */
using NHibernate.Dialect;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class ExtendedInformixDialect : InformixDialect1000
    {
        public override bool SupportsLimit
        {
            get { return true; }
        }
        public override bool SupportsVariableLimit
        {
            get { return true; }
        }

        public override bool SupportsLimitOffset
        {
            get { return true; }
        }
    }
}
