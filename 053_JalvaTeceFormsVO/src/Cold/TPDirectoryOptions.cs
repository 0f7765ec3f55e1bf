/*
 * Holds TP directory options for XML serialization; the Order values put directoryRequest before
 * coldConnectionId.
 */
namespace JalvaTec.eForms.VO.Cold
{
    #region DIRETORIO DE INFORMAÇÕES DO TP

    public class TPDirectoryOptions
    {
        [System.Xml.Serialization.XmlElement("directoryRequest", Order = 0)]
        public bool DirectoryRequest { get; set; }

        [System.Xml.Serialization.XmlElement("coldConnectionId", Order = 1)]
        public int ColdConnectionId { get; set; }
    }

    #endregion
}
