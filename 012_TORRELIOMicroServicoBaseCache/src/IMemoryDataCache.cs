namespace TORRELIO.MicroServico.Base.Cache
{
    /// <summary>
    /// Synchronous contract for the local cache; keys are combined with the configured section and
    /// optional region using "-".
    /// </summary>
    public interface IMemoryDataCache
    {
        /// <summary>
        /// Retorna um objeto em cache, utilizando a chave.
        /// </summary>
        /// <typeparam name="T">Tipo genérico do objeto</typeparam>
        /// <param name="key">chave única do objeto em cache</param>
        /// <returns>retorna primeiro item em cache ou null caso não exista</returns>
        T Get<T>(string key);

        /// <summary>
        /// Insere um objeto em cache, utilizando uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        /// <param name="data">objeto a ser armazenado em cache</param>
        /// <param name="expireTimeInSeconds">TTL do item em segundos (0 = sem TTL)</param>
        void Put(string key, object data, int expireTimeInSeconds = 0);

        /// <summary>
        /// Deleta um objeto em cache, a partir de uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        void Delete(string key);

        /// <summary>
        /// Retorna um objeto em cache, utilizando a chave.
        /// </summary>
        /// <typeparam name="T">Tipo genérico do objeto</typeparam>
        /// <param name="key">chave única do objeto em cache</param>
        /// <returns>retorna primeiro item em cache ou null caso não exista</returns>
        T Get<T>(string key, string region);

        /// <summary>
        /// Insere um objeto em cache, utilizando uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        /// <param name="data">objeto a ser armazenado em cache</param>
        /// <param name="expireTimeInSeconds">TTL do item em segundos (0 = sem TTL)</param>
        void Put(string key, object data, string region, int expireTimeInSeconds = 0);

        /// <summary>
        /// Deleta um objeto em cache, a partir de uma chave única.
        /// </summary>
        /// <param name="key">chave do cache</param>
        void Delete(string key, string region);
    }
}
