using System.Collections.Generic;
using JalvaTec.Core.Service;		
using JalvaTec.eForms.VO.Formulary;
using System.Data;

namespace JalvaTec.Services.Business.Mapper
{
	/// <summary>
	/// Mapper service interface
	/// </summary>
    public interface IMapperService : IBusinessService
	{
		/// <summary>
		/// Insert a new Mapper
		/// </summary>
		/// <param name="Mapper">Mapper to be inserted</param>
		/// <returns>mapper id</returns>
		int AddMapper(MapperVO Mapper);

		/// <summary>
		/// Get all mappers
		/// </summary>
		/// <returns>A list of Mappers</returns>
		List<MapperVO> GetMappers();

		/// <summary>
		/// Get a mapper
		/// </summary>
		/// <param name="id">mapper id</param>
		/// <returns>MapperVO</returns>
		MapperVO GetMapper(int id);

		/// <summary>
		/// Get all mappers
		/// </summary>
		/// <param name="id">mapper id</param>
		/// <returns>DataSet</returns>
		DataSet GetMappers(int id);

		/// <summary>
		/// Check the integrity of the Mapper, or a referencial breaking will happen
		/// if tried to be inserted
		/// </summary>
		/// <param name="mapper">Mapper to be checked</param>
		void CheckMapper(MapperVO mapper);

		/// <summary>
		/// Remove a mapper
		/// </summary>
		/// <param name="mapperId">mapper id</param>
		void RemoveMapper(int mapperId);

		/// <summary>
		/// Update a mapper
		/// </summary>
		/// <param name="mapper">mapper</param>
		void UpdateMapper(MapperVO mapper);
	}
}
