/*
 * Treats two input connections as equal when their Ids match, ignoring every other property, so
 * hash-based sets and Distinct collapse entries by Id alone.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.DatabaseInput
{
	public class DataBaseInputConnectionEqualityComparer: IEqualityComparer<DataBaseInputConnectionVO>
	{
		public bool Equals(DataBaseInputConnectionVO x, DataBaseInputConnectionVO y)
		{
			return x.Id == y.Id;
		}

		public int GetHashCode(DataBaseInputConnectionVO obj)
		{
			return obj.Id.GetHashCode();
		}
	}
}
