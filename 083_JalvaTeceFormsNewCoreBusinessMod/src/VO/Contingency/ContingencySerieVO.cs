/*
 * Maps an original document series to the series used in contingency for one company, together
 * with the emission type, the current number reached and an active flag.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Contingency
{
    public class ContingencySerieVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        public virtual JalvaTec.eForms.New.Core.Business.Model.Enum.ContingencySeriesTypeEnum Kind { get; set; }

        /// <summary>
        /// The company CNPJ is held as two strings and as three nullable numeric parts; the class
        /// does not derive any one form from another.
        /// </summary>
        public virtual String Cnpj { get; set; }

        public virtual String CNPJStr { get; set; }

        public virtual long? CNPJBase { get; set; }

        public virtual int? CNPJOrdem { get; set; }

        public virtual int? CNPJDV { get; set; }

        public virtual short OriginalSerie { get; set; }

        public virtual short ContingencySerie { get; set; }

        /// <summary>
        /// Normal = NFe
        // DPEC = DPEC
        // EPEC = EPEC
        // FSDA = NFe Impressão Normal
        /// </summary>
        public virtual ContingencySeriesEmissionTypeEnum EmissionType { get; set; }

        public virtual long CurrentNumber { get; set; }

        public virtual bool Active { get; set; }
    }
}
