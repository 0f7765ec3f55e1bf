using System.Data;
using System.Data.SqlClient;

using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.DAO
{
	/// <summary>
	/// Classe de acesso a dados do serviço de manipulação dos parâmetros do TORRELIOCold
	/// </summary>
	public interface IConfigDAO : IDatabaseDAO
	{
		#region "Get"

		/// <summary>
		/// The caller picks T. It should match the object stored for the same type through
		/// UpdateConfig.
		/// </summary>
		T GetConfig<T>(Core.ParametersType type);

		#endregion "Get"

		#region "Insert"

		/// <summary>
		/// Stores any object for the given type, so reading it back with GetConfig needs the same
		/// type.
		/// </summary>
		void UpdateConfig(Core.ParametersType type, object config);

		#endregion "Insert"

		#region "Remove"

		/// <summary>
		/// Removes the settings stored for this type only.
		/// </summary>
		void RemoveSettings(Core.ParametersType type);

		#endregion "Remove"

		#region "Test"

		void TestDatabaseConnection();

		#endregion "Test"

		#region "Monitoria"

		/// <summary>
		/// Retorna distinct dos CNPJs emitentes nos 60 últimos dias de NFes processados
		/// </summary>
		/// <returns></returns>
		DataSet GetCNPJsLast60Days();

		/// <summary>
		/// Retorna a quantidade de notas do CNPJ de acordo com o jobtype nos ultimos 60 dias
		/// </summary>
		/// <returns></returns>
		int GetRegisterCountByCNPJandJob(string cnpj, TorrelioJobType jobType);

		#endregion "Monitoria"

		#region "Query e-Forms"

		/// <summary>
		/// Aquisição da versão do banco de dados de Parâmetros do e-Forms.
		/// </summary>
		/// <returns>Versão do banco de dados e-Forms</returns>
		int GetDataBaseVersionParameters();

		ConfigFrontEndVO GetConfigFrontEnd();

		/// <summary>
		/// Writes the object read by GetConfigFrontEnd.
		/// </summary>
		void UpdateConfigFrontEnd(ConfigFrontEndVO config);

		/// <summary>
		/// Verifica a existência de índice de forma muito rápida. Testa em query de select no COUNT do campo OID, que é o índice primário das tabelas.
		/// </summary>
		/// <param name="tableName">Nome da tabela a ser testada.</param>
		void TestDatabaseConnectionIndex(string tableName);
		#endregion "Query e-Forms"


		string GetRedisServerIdentifier();

	}
}
