namespace JalvaTec.eForms.New.Core.Business.Model.VO.Executor
{
    /// <summary>
    /// Classe que representa os exectutores de arquivos.
    /// </summary>
    public class JobExecutorVO : ExecutorVO
    {
    }
}
