namespace JalvaTec.eForms.New.Core.VO
{
    /// <summary>
    /// Base of the persisted value objects: the identifier every mapping declares with Id(x => x.Id).
    /// </summary>
    public abstract class Entity
    {
        public virtual long Id { get; set; }
    }
}
