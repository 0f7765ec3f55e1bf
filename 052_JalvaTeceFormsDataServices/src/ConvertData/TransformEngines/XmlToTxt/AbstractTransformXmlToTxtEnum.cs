namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt
{
    /// <summary>
    /// Todos as composições existentes 
    /// </summary>
    public enum AbstractTransformXmlToTxtEnum
    {
        /// <summary>
        /// Cancelamento de CTe, Layout 4.00
        /// </summary>
        ConvertCancCTe400,

        /// <summary>
        /// Cancelamento de CTe, Layout 3.00
        /// </summary>
        ConvertCancCTe300,

        /// <summary>
        /// Cancelamento de CTe, Layout 2.00
        /// </summary>
        ConvertCancCTe200,

        /// <summary>
        /// Cancelamento de CTe, Layout 1.04
        /// </summary>
        ConvertCancCTe104,

        /// <summary>
        /// Cancelamento de CTe, Layout 1.03
        /// </summary>
        ConvertCancCTe103,

        /// <summary>
        /// Cancelamento de NFe, Layout 2.00
        /// </summary>
        ConvertCancNFe200,
        /// <summary>
        /// Cancelamento de NFe, Layout 1.10
        /// </summary>
        ConvertCancNFe110,
        /// <summary>
        /// Envio de CTe, Layout 1.04
        /// </summary>
        ConvertCTe104,
        /// <summary>
        /// Envio de CTe, Layout 1.03
        /// </summary>
        ConvertCTe103,
        /// <summary>
        /// Envio de CTe, Layout 2.00
        /// </summary>
        ConvertCTe200,
        /// <summary>
        /// Envio de CTe, Layout 3.00
        /// </summary>
        ConvertCTe300,
        /// <summary>
        /// Envio de CTe, Layout 4.00
        /// </summary>
        ConvertCTe400,      
        /// <summary>
        /// Envio de CTe OS, Layout 3.00
        /// </summary>
        ConvertCTeOS300,
        /// <summary>
        /// Envio de CTe OS, Layout 4.00
        /// </summary>
        ConvertCTeOS400,
        /// <summary>
        /// Envio de CTe Simplificado, Layout 4.00
        /// </summary>
        ConvertCTeSimp400,
        /// <summary>
        /// Eventos referentes a NF-e
        /// </summary>
        ConvertEventNFe,
        /// <summary>
        /// Envio de NFe, Layout 2.00
        /// </summary>
        ConvertNFe200,
        /// <summary>
        /// Envio de NFe, Layout 1.10
        /// </summary>
        ConvertNFe110,
        /// <summary>
        /// Envio de NFe, Layout 3.10
        /// </summary>
        ConvertNFe310,
        /// <summary>
        /// Envio de NFe, Layout 4.00
        /// </summary>
        ConvertNFe400,   
        /// <summary>
        /// Envio de MDFe, Layout 1.00
        /// </summary>
        ConvertMDFe100,
        /// <summary>
        /// Envio de MDFe, Layout 3.00
        /// </summary>
        ConvertMDFe300,
        /// <summary>
        /// Eventos referentes a MDF-e
        /// </summary>
        ConvertEventMDFe,
        /// <summary>
        /// Eventos de consulta destinatario
        /// </summary>
        ConvertDestConsult,
        /// <summary>
        /// Eventos de CTes gerados por terceiros
        /// </summary>
        ConvertEventCTe,
        /// <summary>
        /// Distribuição de DF-e de interesse de um ator
        /// </summary>
        ConvertDFe
    }
}
