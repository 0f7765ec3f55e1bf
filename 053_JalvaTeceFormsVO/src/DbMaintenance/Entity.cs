/*
 * Base holding a virtual Id and the IseFomsDatabase flag, inherited by TableVO and StatisticVO.
 */
namespace JalvaTec.eForms.VO.DbMaintenance
{
    public class Entity
    {    
        public virtual long Id { get; set; }

        public virtual bool IseFomsDatabase { get; set; }
    }
}
