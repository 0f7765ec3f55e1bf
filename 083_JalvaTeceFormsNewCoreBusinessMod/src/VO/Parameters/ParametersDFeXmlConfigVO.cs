/*
 * Holds DFe consultation settings under root ConfigDFeVO. It covers service flags, a database
 * provider and connection, two output connection IDs, an NSU storage day count and a first-time
 * flag.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigDFeVO")]
    public class ParametersDFeXmlConfigVO
    {
        #region - Propriedades da classe -

        public bool UseDFeServiceToConsultDFe { get; set; }

        public bool DFeServiceTablesInOtherDatabase { get; set; }

        public DBProvidersEnum Provider { get; set; }
        
        public ParametersDatabaseXmlConfigVO DFeDabaseConnection { get; set; }

        public int NFeOutputConnectionID { get; set; }

        public int MDFeOutputConnectionID { get; set; }

        public int DFeNSUStoreDays { get; set; }

        public bool FirstTimeConfig { get; set; }


        #endregion

        #region - Construtores -

        /// <summary>
        /// The connection object is created up front, so it is never null on a fresh instance.
        /// Provider defaults to SQLServer and FirstTimeConfig to true, while other fields keep zero
        /// or false.
        /// </summary>
        public ParametersDFeXmlConfigVO()
        {
            this.DFeDabaseConnection = new ParametersDatabaseXmlConfigVO();
            this.Provider = DBProvidersEnum.SQLServer;
            this.FirstTimeConfig = true;
        } 
        #endregion
    }
}
