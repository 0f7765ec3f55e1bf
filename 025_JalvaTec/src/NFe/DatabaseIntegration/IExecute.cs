namespace JalvaTec.NFe.DatabaseIntegration
{
    /// <summary>
    /// Define a interface para classes que executam o processamento de um arquivo de integração
    /// </summary>
    public interface IExecute
    {
        /// <summary>
        /// Executa o processamento de um arquivo
        /// </summary>
        void Execute(object value);
    }
}
