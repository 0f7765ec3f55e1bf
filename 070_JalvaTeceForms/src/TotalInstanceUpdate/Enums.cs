/*
 * Defines numeric result codes and module identifiers as two enums with explicit values.
 */
namespace JalvaTec.eForms.TotalInstanceUpdate
{
    public enum Result
    {
        /// <summary>
        /// Numbering starts at 1, so a default Result of 0 matches no named member.
        /// </summary>
        Sucesso = 1,
        ErroConexaoBanco = 2,
        ErroAtualizandoRegistro = 3,
        ErroAtualizandoConexoes = 4,
        ErroSincronizandoInstancias = 5,
        ErroModuloNaoReconhecido = 6
    }
    public enum Module
    {
        Connector = 0,
        Entry = 1,
        Cold = 2,
        Patch = 9
    }
}
