/*
 * Holds two road sections, burden and new vehicles, and does not derive from the modal base. Each
 * section starts as its own new object, and the setters store whatever is assigned, null included.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigRoad300
    {
        private ModalConfigDuplex _burden = new ModalConfigDuplex();
        private ModalConfigNewVehicles _newVehicles = new ModalConfigNewVehicles();

        public ModalConfigDuplex Burden
        {
            get { return _burden; }
            set { _burden = value; }
        }
        public ModalConfigNewVehicles NewVehicles
        {
            get { return _newVehicles; }
            set { _newVehicles = value; }
        }
    }
}
