/*
 * Holds the IDataParameter objects that DataBaseHelper binds to commands, and creates each one
 * through an IProvider. Every name-and-value Add overload ends in Provider.CreateParameter and
 * then in the IDataParameter Add, which stores the item in the CollectionBase list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.Core.DAL
{
    public class DataBaseParameters : CollectionBase
    {
        public IProvider Provider
        {
            get;
            private set;
        }

        /// <summary>
        /// Captures DatabaseContext.Instance.Provider once, at construction, so a later change to
        /// the context does not affect this collection.
        /// </summary>
        public DataBaseParameters()
        {
            Provider = DatabaseContext.Instance.Provider;
        }

        public DataBaseParameters(IProvider provider)
        {
            Provider = provider;
        }

        public int Add(string parameterName, object value)
        {
            // The shorter overloads default to an Input parameter with size 0.
            return Add(parameterName, value, ParameterDirection.Input);
        }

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
        /// Returns the zero-based position of the new item, e.g. 0 for the first parameter added.
        /// </summary>
        public int Add(IDataParameter item)
        {
            return List.Add(item);
        }

        public IDataParameter this[int index]
        {
            get
            {
                return (IDataParameter)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

    }
}
