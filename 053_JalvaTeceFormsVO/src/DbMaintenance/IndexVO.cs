namespace JalvaTec.eForms.VO.DbMaintenance
{
    public class IndexVO
    {
        public string Name { get; set; }

        public TableVO Table { get; set; }

        public decimal Fragmentation { get; set; }

        /// <summary>
        /// Fragmentation above 25 is a problem: Critical on critical tables, Warning on others. For
        /// example, 30 on a non-critical table gives Warning. Table must not be null here.
        /// </summary>
        public IndexStatus Status
        {
            get { return Fragmentation > 25 ?
                         (Table.Critical ?
                          IndexStatus.Critical : IndexStatus.Warning) :
                          IndexStatus.Normal ; }
        }
    }
}
