namespace JalvaTec.Core.DAO
{
    /// <summary>
    /// Interface que deverá ser implementada pelas classes que 
    /// irão registrar seus DAOS no DataBaseProvider. As classes que implementarem 
    /// essa interface poderão fazer a criação de um IDatabaseDAO relacionado com uma determinada chave
    /// ou combinação de chaves. O seu principal uso é instanciar a um DAO dinamicamente
    /// a partir de um provider.
    /// </summary>
    public interface IDatabaseDAOCreate
    {
        /// <summary>
        /// The key under which DataBaseProvider.RegisterDAO stores this creator. Duplicates replace
        /// earlier entries.
        /// </summary>
        string GetKey();
        /// <summary>
        /// GetDAO calls this once per request, so it should return a new DAO each time.
        /// </summary>
        IDatabaseDAO GetIDatabaseDAO();
    }
}
