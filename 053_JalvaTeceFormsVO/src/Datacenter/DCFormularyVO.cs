/*
 * Links a pair of form page names to an emission point. Modal and modal subtype both start at
 * None.
 */
namespace JalvaTec.eForms.VO.Datacenter
{
    public class DCFormularyVO
    {
        public DCFormularyVO()
        {
            this.Modal = ModalEnum.None;
            this.ModalSubtype = SubTypeModalEnum.None;
        }
        
        public long Id { get; set; }

        public string FirstPageName { get; set; }

        public string SecondPageName { get; set; }

        public ModalEnum Modal { get; set; }

        public SubTypeModalEnum ModalSubtype { get; set; }

        public long EmissionPointId { get; set; }
    }
}
