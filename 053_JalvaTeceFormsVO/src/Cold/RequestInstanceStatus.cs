namespace JalvaTec.eForms.VO.Cold
{
    /// <summary>
    /// Only Finished and FinishedByError are end states; an instance stays Processing until one of
    /// them is set.
    /// </summary>
    public enum RequestInstanceStatus
    {
        /// <summary>
        /// Criado
        /// </summary>
        Created = 0,
        /// <summary>
        /// Processando
        /// </summary>
        Processing = 1,
        /// <summary>
        /// Finalizado
        /// </summary>
        Finished = 2,
        /// <summary>
        /// Finalizado por erro
        /// </summary>
        FinishedByError = 3

    }
}
