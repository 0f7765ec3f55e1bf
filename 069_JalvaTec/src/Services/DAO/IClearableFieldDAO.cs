using JalvaTec.Core.DAO;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
namespace JalvaTec.Services.DAO
{
	/// <summary>
	/// Client interface. Provides method signatures to implement database operation.
	/// All the implementations must extend this interface to make available the templates have access to encapsulated 
	/// DAO layers.
	/// </summary>
	public interface IClearableFieldDAO : IDatabaseDAO
	{
		List<ClearableFields> FindAllClearableFields();
		/// <summary>
		/// Lookup and removal take an int id, while insert and update take the whole
		/// ClearableFields object.
		/// </summary>
		ClearableFields FindClearableFieldsById(int id);
		void InsertClearableFields(ClearableFields cfc);
		void RemoveClearableFields(int id);
		void UpdateClearableFields(ClearableFields cfc);
	}
}
