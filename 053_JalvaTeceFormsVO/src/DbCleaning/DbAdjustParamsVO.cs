/*
 * Plain holder for the LimTLog, TipLimTLog, DirBkpTLog and NomJobTLog settings plus a Version
 * string.
 */
namespace JalvaTec.eForms.VO.DbCleaning
{
    public class DbAdjustParamsVO
    {
        public bool LimTLog { get; set; }
        public bool TipLimTLog { get; set; }
        public string DirBkpTLog { get; set; }
        public string NomJobTLog { get; set; }
        public string Version { get; set; }
    }
}
