using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    /// <summary>
    /// Settings for archive generation, including batch limits and the execution window.
    /// </summary>
    [XmlRoot("ConfigColdVO")]
    public class ParametersColdXmlConfigVO
    {
        #region - Propriedades da classe -

        /// <summary>
        /// Created in the constructor, so it is never null unless the XML sets it so.
        /// </summary>
        public ParametersDatabaseXmlConfigVO FileGeneratorDabaseConnection { get; set; }

        public string ServerId { get; set; }

        public int EmailAccountId { get; set; }


        /// <summary>
        ///     Indica se o serviço irá compactar as pastas do Mes/Ano de honorário quando estas estão completamente geradas.
        /// </summary>
        public bool CompactCold { get; set; }


        /// <summary>
        ///     Indica se o serviço deve executar o reenvio para o Monitor OCR os documentos enviados em data anterior.
        ///     Na finalidade de tornar possível o cálculo da faixa de notas no período confome parametrizado na correção do
        ///     ColdOCR.
        /// O serviço do Monitor irá validar se a data está correta ou não para execução do Reenvio.
        /// </summary>
        public bool ReenvMonitor { get; set; }

        /// <summary>
        /// Adiciona a configuração para e-Forms permitir
        /// abrir o folder de honorario somente em Ambiente de Producao (cStat 100 e cStat 110)
        /// </summary>
        public bool AlwaysExecute { get; set; }

        /// <summary>
        /// Determina o horario que poderá iniciar a execução do Fechamento de Honorario.
        /// parametrizado na propriedade TimeStart do parametro B2B
        /// </summary>
        public TimeSpan TimeStart { get; set; }

        /// <summary>
        /// Determina o tempo em minutos máximo que o Fechamento de Honorario poderá executar,
        /// parametrizado na propriedade Time do parametro B2B
        /// </summary>
        public int ExecutionTime { get; set; }

        /// <summary>
        /// Determina o horario que poderá iniciar a execução do Fechamento de Honorario em string,
        /// parametrizado na propriedade TimeStart do parametro B2B
        /// declarado na infra do Jalvatec
        /// </summary>
        public string TimeStartString { get; set; }

        /// <summary>
        /// Filtra para gerar somente pasta com status 100 - Autorizado nas pastas de Honorario
        /// Parametrizaçao declarada na infra do JalvaTec
        /// </summary>
        public bool FilterStatusDoc { get; set; }

        /// <summary>
        /// Valor para limitar o maximo de PDF que o honorario pode carregar em cada requisição a página honório do do e-Forms
        /// Default: 300
        /// </summary>
        public int nPDFPackage { get; set; }

        /// <summary>
        /// Valor para limitar o maximo de XML que o honorario pode carregar em cada requisição a página honório do do e-Forms
        /// Default: 2000
        /// </summary>
        public int nXMLPackage { get; set; }

        public string DownloadsAddress { get; set; }

        #endregion

        #region - Construtores -

        /// <summary>
        /// The constructor sets the defaults named in the comments: 2000 XML files and 300 PDFs per
        /// request, and at most 120 minutes of execution.
        /// </summary>
        public ParametersColdXmlConfigVO()
        {
            this.nXMLPackage = 2000;
            this.nPDFPackage = 300;
            this.ExecutionTime = 120;
            this.AlwaysExecute = true;
            this.FileGeneratorDabaseConnection = new ParametersDatabaseXmlConfigVO();
        }
        #endregion
    }
}
