namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Classe com as propriedades que compÃµem o objeto de retorno da comsulta de Status dos serviÃ§os.
    /// </summary>
    public class RetConsult
    {
        /// <summary>
        /// CÃ³digo de Status da resposta da consulta.
        /// </summary>
        public int cStat;

        /// <summary>
        /// CÃ³digo da Conexão utilizada para a comunicação
        /// </summary>
        public int connectionId;

        /// <summary>
        /// Objeto VO com as informações da conexão utilizadas.
        /// </summary>
        public JalvaTec.eForms.VO.Connection.ConnectionVO Connection;

        /// <summary>
        /// DigVal - Resumo de Hash da assinatura.
        /// </summary>
        public string digVal
        {
            get { return _digVal; }
            // The value is stored with leading and trailing whitespace removed, so reading it back
            // can differ from what was assigned. Assigning null throws, because Trim is called on
            // it.
            set { _digVal = value.Trim(); }
        }

        /// <summary>
        /// XML de retorno da Prefeitura
        /// </summary>
        public string RetXml = string.Empty;
        /// <summary>
        /// Starts empty, so digVal never returns null, even before it is first set.
        /// </summary>
        private string _digVal = string.Empty;

        /// <summary>
        /// Protocolo.
        /// </summary>
        public string nProt = string.Empty;

        /// <summary>
        /// Data e Hora do Retorno
        /// </summary>
        public string dhRecbto = string.Empty;

        /// <summary>
        /// Texto do Motivo.
        /// </summary>
        public string xMotivo = string.Empty;
    }
}
