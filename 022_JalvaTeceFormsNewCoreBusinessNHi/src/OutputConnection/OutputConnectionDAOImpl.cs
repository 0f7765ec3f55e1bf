/*
 * Reads output connection entities from the current NHibernate session. It filters the electronic
 * subtypes (CTe, NFe and MDFe) and looks up CTe connections by id or by receipt version, state
 * code and environment type. It also overrides GetById so the loaded entity is refreshed from the
 * database.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;
using NHibernate.Linq;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.OutputConnection
{
    public class OutputConnectionDAOImpl : DaoBase<OutputConnectionVO>, IOutputConnectionDAO
    {

        /// <summary>
        /// Get all TXT/XML Connections
        /// This method was implemented to support connections status checking service
        /// </summary>
        public List<OutputConnectionVO> GetEletronicOutputConnections()
        {
            var OutputConnections = CurrentSession.Query<OutputConnectionVO>();

            // The is checks filter by mapped subclass, which leaves every other OutputConnectionVO
            // subtype out of the result.
            var eletronicOutputConnections = OutputConnections.Where(outputConnection => outputConnection is CteConnectionVO ||
                                                                                         outputConnection is NfeConnectionVO ||
                                                                                         outputConnection is MdfeConnectionVO);

            return eletronicOutputConnections.ToList();
        }

        public List<CteConnectionVO> GetAllCTeConnection()
        {
            var connections = CurrentSession.Query<CteConnectionVO>();

            return connections.Select(outputConnection => outputConnection).ToList();
        }

        public CteConnectionVO GetCTeConnectionById( long id )
        {
            var connections = CurrentSession.Query<CteConnectionVO>();

            return connections.Where( outputConnection => outputConnection.Id == id ).FirstOrDefault();
        }

        public CteConnectionVO FindByCabUFAmbient( string version, int ufCode, int tpAmb )
        {
            var connections = CurrentSession.Query<CteConnectionVO>();

            // All three values must match. When none match the result is null, and when several
            // match the first row the database returns wins.
            return connections.Where( connection => connection.CabVersionReceipt == version &&
                connection.Uf == ufCode &&
                connection.AmbientType == tpAmb )
                .FirstOrDefault();
        }

        public override OutputConnectionVO GetById(long id)
        {
            var output = base.GetById(id);
            // Refresh reloads the entity's state from the database, replacing any values the
            // session already holds. It is skipped when no row exists, so a missing id still
            // yields null.
            if (output != null)
                base.Session.Refresh(output);
            return output;
        }
    }
}
