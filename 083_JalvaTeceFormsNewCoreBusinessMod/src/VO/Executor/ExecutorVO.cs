using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.VO;
using Newtonsoft.Json;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Executor
{
    /// <summary>
    /// Classe que representa os exectutores da aplicação.
    /// </summary>
    public class ExecutorVO : Entity, ICloneable
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public ExecutorVO()
        {
            // By the property's description, each executor defaults to processing one job at a
            // time.
            JobPriority = 1;
        }

        #region Propriedades

        /// <summary>
        /// Nome do executor.
        /// </summary>
        public virtual string Name { get; set; } 

        /// <summary>
        /// Número de jobs simultâneos que esse executor processará. 
        /// </summary>
        public virtual int JobPriority { get; set; }

        /// <summary>
        /// Lista de jobs associados à esse executor.
        /// </summary>
        public virtual IList<TorrelioJobVO> TorrelioJobs{ get; set; }

        /// <summary>
        /// Instância associada a esse executor.
        /// Caso ela exista, esse executor é do tipo conector.
        /// </summary>
        [JsonIgnore]
        public virtual InstanceVO ConnectorInstance { get; set; }

        /// <summary>
        /// Instância Cold associada a esse executor.
        /// Caso ela exista, esse executor é do tipo conector Cold.
        /// </summary>
        [JsonIgnore]
        public virtual ColdInstanceVO ColdInstance { get; set; }

        public virtual bool IsEvent { get; set; }

        /// <summary>
        /// Número da versãoda DLL do executor.
        /// </summary>
        public virtual string VersionDll { get; set; }

        #endregion

        /// <summary>
        /// This is a shallow copy. The clone shares the TorrelioJobs list and the instance objects
        /// with the original, so changing that list affects both.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
