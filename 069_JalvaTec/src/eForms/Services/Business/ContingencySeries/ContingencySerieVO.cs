/*
 * Data for one contingency series record: the CNPJ, kind, original and contingency serie numbers,
 * emission type, current number and active flag.
 */
using TORRELIO.Space.Base.Domain.TiposDados;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.Services.Business.ContingencySeries
{
    public class ContingencySerieVO
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ContingencySerieVO()
        {
            // New series start active, at number 1, for All emission types, with Id and
            // OriginalSerie set to InitField.iNumberOpt (cast to short for the serie).
            this.Active = true;
            this.CurrentNumber = 1;
            this.EmissionType = ContingencySeriesEmissionType.All;
            this.OriginalSerie = (short)InitField.iNumberOpt;
            this.Id = InitField.iNumberOpt;
        }

        public long Id { get; set; }

        public ContingencySeriesType Kind { get; set; }

        public string Cnpj { get; set; }

        public short OriginalSerie { get; set; }

        public short ContingencySerie { get; set; }

        public ContingencySeriesEmissionType EmissionType { get; set; }

        public long CurrentNumber { get; set; }

        public bool Active { get; set; }
    }
}
