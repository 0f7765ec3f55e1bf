namespace JalvaTec.License.Core.DAL
{
    /// <summary>
    /// Plano de contingência para quando uma {@link #DataBaseTransaction} não é finalizada corretamente.
    /// </summary>
    public enum TransactionAutomaticFlushEnum
    {
        /// <summary>
        /// Não executa nenhuma ação no que se trata a transação de banco de dados.
        /// </summary>
        DoNothing,

        /// <summary>
        /// Comita automaticimente uma transação não finalizada.
        /// </summary>
        Commit,

        /// <summary>
        /// Desfaz automaticimente uma transação não finalizada.
        /// </summary>
        Rollback
    }
}
