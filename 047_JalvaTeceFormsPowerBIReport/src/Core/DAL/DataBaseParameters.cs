/*
 * Collects IDataParameter objects created by one IProvider, so each name gets that backend's
 * prefix and parameter class. The parameterless constructor reads DataBaseContext.Instance, which
 * triggers its lazy setup. Every Add overload ends in Add(IDataParameter), which appends the item
 * and returns its index. DataBaseHelper.PrepareCommand later adds the items to a command in this
 * order.
 */
using System.Collections;
using System.Data;

namespace JalvaTec.eForms.PowerBIReport.Core.DAL
{
    public delegate IProvider CreateNewProvider();

    public class DataBaseParameters : CollectionBase
    {
        public IProvider Provider { get; private set; }

        /// <summary>
        /// If the context has no provider, later name-based Add calls throw.
        /// </summary>
        public DataBaseParameters()
        {
            Provider = DataBaseContext.Instance.Provider;
        }

        public DataBaseParameters(IProvider provider)
        {
            Provider = provider;
        }

        public int Add(string parameterName, object value)
        {
            return Add(parameterName, value, ParameterDirection.Input);
        }

        /// <summary>
        /// Size 0 is passed on when the caller gives no size.
        /// </summary>
        public int Add(string parameterName, object value, ParameterDirection direction)
        {
            return Add(parameterName, value, direction, 0);
        }

        public int Add(string parameterName, object value, ParameterDirection direction, int Size)
        {
            return Add(Provider.CreateParameter(parameterName, value, direction, Size));
        }

        public int Add(string parameterName, object value, ParameterDirection direction, int size, DbType type)
        {
            return Add(Provider.CreateParameter(parameterName, value, direction, size, type));
        }
        /// <summary>
        /// No duplicate-name check is made, so the same name can be added twice.
        /// </summary>
        public int Add(IDataParameter item)
        {
            return this.List.Add(item);
        }
    }
}
