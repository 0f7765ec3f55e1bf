/*
 * Declares insert, update and removal of DynamicFields records plus lookups: one by code returns
 * an object, listing all returns a DataSet.
 */
using System.Data;
using System.Data.Common;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.Core.DAO;

namespace JalvaTec.Services.DAO
{
	public interface IDynamicFieldDAO : IDatabaseDAO
	{
		void InsertDynamicField(DynamicFields objDynamicField);
		void RemoveDynamicField(int id);
		void UpdateDynamicField(DynamicFields objDynamicField);
		DataSet FindAllDynamicFields();
		DynamicFields FindDynamicFieldByCode(int id);
	}
}
