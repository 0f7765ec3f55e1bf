using System.Threading.Tasks;

namespace TORRELIO.MicroServico.Base.Cache
{
    /// <summary>
    /// Async cache contract implemented by DataCacheDistributed; region overloads prefix the key,
    /// so region "r" with key "k" addresses the same entry as key "r-k" without a region.
    /// </summary>
    public interface IDataCache
    {
        /// <summary>
        /// Retorna um objeto em cache, utilizando a chave.
        /// </summary>
        /// <typeparam name="T">Tipo genérico do objeto</typeparam>
        /// <param name="key">chave única do objeto em cache</param>
        /// <returns>retorna primeiro item em cache ou null caso não exista</returns>
        Task<T> GetAsync<T>(string key);

        /// <summary>
        /// Insere um objeto em cache, utilizando uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        /// <param name="data">objeto a ser armazenado em cache</param>
        /// <param name="expireTimeInSeconds">TTL do item em segundos (0 = sem TTL)</param>
        /// <returns>Task</returns>
        Task PutAsync(string key, object data, int expireTimeInSeconds = 0);


        /// <summary>
        /// Deleta um objeto em cache, a partir de uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        /// <returns>Task</returns>
        Task DeleteAsync(string key);


        /// <summary>
        /// Retorna um objeto em cache, utilizando a chave.
        /// </summary>
        /// <typeparam name="T">Tipo genérico do objeto</typeparam>
        /// <param name="key">chave única do objeto em cache</param>
        /// <returns>retorna primeiro item em cache ou null caso não exista</returns>
        Task<T> GetAsync<T>(string key, string region);

        /// <summary>
        /// Insere um objeto em cache, utilizando uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        /// <param name="data">objeto a ser armazenado em cache</param>
        /// <param name="expireTimeInSeconds">TTL do item em segundos (0 = sem TTL)</param>
        /// <returns>Task</returns>
        Task PutAsync(string key, object data, string region, int expireTimeInSeconds = 0);


        /// <summary>
        /// Deleta um objeto em cache, a partir de uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        /// <returns>Task</returns>
        Task DeleteAsync(string key, string region);
    }
}
