/*
 * Parameter set for a database cleaning run: the integers DiaVidDoc, QtdRegLimLoo and TotDiaExc,
 * the flags BulkLogged and PreserveRejecteds, the TLog group also found in DbAdjustParamsVO, and a
 * version.
 */
namespace JalvaTec.eForms.VO.DbCleaning
{
    public class DbCleaningParamsVO
    {
        public int DiaVidDoc { get; set; }
        public int QtdRegLimLoo { get; set; }
        public int TotDiaExc { get; set; }
        public bool BulkLogged { get; set; }
        public bool LimTLog { get; set; }
        public bool TipLimTLog { get; set; }
        public string DirBkpTLog { get; set; }
        public string NomJobTLog { get; set; }
        public bool PreserveRejecteds { get; set; }
        public string Version { get; set; }
    }
}
