/*
 * Collects IDataParameter objects for one command, creating each through a database provider so
 * the parameter type matches that database. DataBaseHelper adds the items to the command in list
 * order.
 */
using System.Collections;
using System.Data;

namespace JalvaTec.License.Core.DAL
{
    public class DataBaseParameters : CollectionBase
    {
        #region Properties

        public IProvider Provider { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Takes the provider of the calling thread's active context, so a context must be set on
        /// this thread first.
        /// </summary>
        public DataBaseParameters()
        {
            Provider = DataBaseContextManager.GetProvider();
        }

        public DataBaseParameters(IProvider provider)
        {
            Provider = provider;
        }

        #endregion

        #region Methods

        public int Add(string parameterName, object value)
        {
            return Add(parameterName, value, ParameterDirection.Input);
        }

        public int Add(string parameterName, object value, ParameterDirection direction)
        {
            return Add(parameterName, value, direction, 0);
        }

        /// <summary>
        /// Size is 0 when not given. Returns the index of the new item in the list.
        /// </summary>
        public int Add(string parameterName, object value, ParameterDirection direction, int Size)
        {
            return Add(Provider.CreateParameter(parameterName, value, direction, Size));
        }

        public int Add(IDataParameter item)
        {
            return List.Add(item);
        }

        #endregion

        #region Indexers

        public IDataParameter this[int index]
        {
            get { return (IDataParameter)List[index]; }
            set { List[index] = value; }
        }

        #endregion
    }
}
