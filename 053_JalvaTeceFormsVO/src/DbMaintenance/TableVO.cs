namespace JalvaTec.eForms.VO.DbMaintenance
{
    /// <summary>
    /// Critical raises index and statistic problems from Warning to Critical.
    /// </summary>
    public class TableVO : Entity
    {
        public string Name { get; set; }

        public bool Critical { get; set; }
    }
}
