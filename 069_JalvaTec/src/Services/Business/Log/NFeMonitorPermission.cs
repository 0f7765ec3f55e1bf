/*
 * Holds the permission state of one NFe monitor: a deny flag, the user component and profile it
 * works with, and a job id. All of these are exposed through plain get/set properties with no
 * checks or logic.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.DAO;

namespace JalvaTec.Services.Business.Log
{
    /// <summary>
    /// Objeto que controla as permissões que um determinado monitor
    /// possui para realizar determinadas ações dentro do Monitor NFe
    /// </summary>
    public class NFeMonitorPermission
    {

        #region atributos
        /// <summary>
        /// Starts false, so a new instance is not denied until Denied is set.
        /// </summary>
        private bool _denied = false;

        private JalvaTec.Services.Business.User.UserComponent _userComponent;

        private Services.Business.User.UserProfileVO _profile;

        /// <summary>
        /// Starts as InitField.iNumberOpt until a job id is assigned, and is exposed as
        /// TorrelioJobID.
        /// </summary>
        private int _jobID = InitField.iNumberOpt;

        #endregion atributos

        #region propriedades

        public bool Denied
        {
            get { return _denied; }

            set { _denied = value; }
        }

        public Services.Business.User.UserComponent UserComponent
        {
            get { return _userComponent; }

            set { _userComponent = value; }
        }

        public JalvaTec.Services.Business.User.UserProfileVO Profile
        {
            get { return _profile; }

            set { _profile = value; }
        }

        public int TorrelioJobID
        {
            get { return _jobID; }

            set { _jobID = value; }
        }


        #endregion propriedades
    }
}
