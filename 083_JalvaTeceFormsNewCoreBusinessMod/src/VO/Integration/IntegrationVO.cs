using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Integration
{
    /// <summary>
    /// Base type shared by the integration settings; Type selects the kind of integration.
    /// </summary>
    public abstract class IntegrationVO : Entity
    {
        #region Public
        /// <summary>
        /// Nome da classe de integração
        /// </summary>
        public virtual String Name { get; set; }

        /// <summary>
        /// Tipo da integração
        /// </summary>
        public virtual IntegrationType Type { get; set; }
        #endregion
    }
}
