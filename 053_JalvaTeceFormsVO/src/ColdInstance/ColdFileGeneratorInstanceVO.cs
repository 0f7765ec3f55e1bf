using JalvaTec.eForms.VO.ColdInstance;

namespace JalvaTec.eForms.VO.ColdInstance
{
    /// <summary>
    /// Public fields with defaults: one thread, at most 10000 documents per request and a 5 unit
    /// wait between report checks unless configured.
    /// </summary>
    public class ColdFileGeneratorInstanceVO
    {
        #region Member Variables
        public long Id;
        public string Name;
        /// <summary>
        /// Fixed service name this instance registers under.
        /// </summary>
        public string ServiceName = "JalvaTeceFormsColdFileGeneratorServiceID";
        public ColdFileGeneratorFileType Kind;
        public int ThreadCount = 1;
        public string ServerName;
        public bool Registered;
        //Controle do ultimo crontab processado para evitar chamadas duplicadas agendadas no mesmo minuto.
        public long ControlId;
        /// <summary>
        /// Upper bound on documents taken into a single request.
        /// </summary>
        public int DocLimitByRequest = 10000;
        //Define o tempo que o relatório vai aguardar antes de executar a proxima validação
        public int ThreadReport = 5;
        #endregion
    }
}
