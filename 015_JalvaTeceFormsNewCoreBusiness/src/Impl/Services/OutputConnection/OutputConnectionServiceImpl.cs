/*
 * Exposes queries for output connections and works out which electronic connections are offline.
 * GetOfflineConnections loads the electronic connections from the DAO and keeps those whose
 * configuration reports an Offline current status. It checks the CTe, NFe and MDFe connection
 * types in turn. The other methods forward CTe and electronic connection lookups to the DAO
 * unchanged.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Services.OutputConnection
{
    using System.Collections.Generic;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Classe para tratar da camada de service de OutputConnectionVO.
    /// </summary>
    public class OutputConnectionServiceImpl : ServiceBase<OutputConnectionVO>, IOutputConnectionService<OutputConnectionVO>
    {
        /// <summary>
        /// Objeto DAO.
        /// </summary>
        private IOutputConnectionDAO dao;

        /// <summary>
        /// Método de inicialização da outputConnectionService.
        /// </summary>
        public OutputConnectionServiceImpl(IOutputConnectionDAO connectionDao)
            : base(connectionDao)
        {
            this.dao = connectionDao;
        }

        public List<OutputConnectionVO> GetEletronicOutputConnections()
        {
            return this.dao.GetEletronicOutputConnections();
        }

        public List<OutputConnectionVO> GetOfflineConnections()
        {
            List<OutputConnectionVO> outputConnections = this.dao.GetEletronicOutputConnections();
            List<OutputConnectionVO> offlineConnections = new List<OutputConnectionVO>();

            // Each connection is matched against the three types in order, and continue skips the
            // remaining checks once a type matches. A connection of none of these types is never
            // added. The status is read through ConfigXmlObject.Fields, so both must be set on a
            // matched connection.
            foreach (OutputConnectionVO connection in outputConnections)
            {
                if (connection is CteConnectionVO)
                {
                    if (((CteConnectionVO)connection).ConfigXmlObject.Fields.CurrentStatus == ConnectionStatusEnum.Offline)
                    {
                        offlineConnections.Add(connection);
                    }

                    continue;
                }

                if (connection is NfeConnectionVO)
                {
                    if (((NfeConnectionVO)connection).ConfigXmlObject.Fields.CurrentStatus == ConnectionStatusEnum.Offline)
                    {
                        offlineConnections.Add(connection);
                    }

                    continue;
                }

                if (connection is MdfeConnectionVO)
                {
                    if (((MdfeConnectionVO)connection).ConfigXmlObject.Fields.CurrentStatus == ConnectionStatusEnum.Offline)
                    {
                        offlineConnections.Add(connection);
                    }

                    continue;
                }
            }

            // The result keeps the order in which the DAO returned the connections, and it is
            // empty when no connection is offline.
            return offlineConnections;
        }

        public List<CteConnectionVO> GetAllCTeConnection()
        {
            return this.dao.GetAllCTeConnection();
        }

        public CteConnectionVO GetCTeConnectionById(long id)
        {
            return this.dao.GetCTeConnectionById(id);
        }

        /// <summary>
        /// Passes version, ufCode and tpAmb unchanged to the DAO query, with no checks at this
        /// layer.
        /// </summary>
        public CteConnectionVO FindByCabUFAmbient(string version, int ufCode, int tpAmb)
        {
            return this.dao.FindByCabUFAmbient(version, ufCode, tpAmb);
        }
    }
}
