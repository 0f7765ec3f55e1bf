/*
 * Plain record for a consult service instance, holding its name, service name, control id and
 * registration flag.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Consult
{
    public class ConsultInstanceVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        public virtual string Name { get; set; }

        public virtual bool Registered { get; set; }

        public virtual string ServiceName { get; set; }

        public virtual long ControlId { get; set; }
    }
}
