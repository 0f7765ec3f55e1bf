/*
 * Road modal settings that nest six sub-sections on top of the duplex counts. Each section is
 * backed by a field initialised with its own new object, so on a fresh instance every section is
 * present and no two share an object.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigRoad : ModalConfigDuplex
    {
        /// <summary>
        /// Field initialisers run before any constructor body, so these objects already exist when
        /// XmlSerializer starts reading. A setter can still replace any of them, including with
        /// null.
        /// </summary>
        private ModalConfigDuplex _closedBurden = new ModalConfigDuplex();
        private ModalConfigDangerousBurden _dangerousBurden = new ModalConfigDangerousBurden();
        private ModalConfigDangerousBurden _fractionedDangerousBurden = new ModalConfigDangerousBurden();
        private ModalConfigDuplex _fractionedBurden = new ModalConfigDuplex();
        private ModalConfigNewVehicles _newVehiclesClosed = new ModalConfigNewVehicles();
        private ModalConfigNewVehicles _newVehiclesFractioned = new ModalConfigNewVehicles();

        /// <summary>
        /// Each setter stores the given object as is, null included, and makes no copy. Assigning
        /// the same object to two sections makes them share it.
        /// </summary>
        public ModalConfigDuplex ClosedBurden
        {
            get { return _closedBurden; }
            set { _closedBurden = value; }
        }
        public ModalConfigDangerousBurden DangerousBurden
        {
            get { return _dangerousBurden; }
            set { _dangerousBurden = value; }
        }
        /// <summary>
        /// Has its own backing field, separate from DangerousBurden, so each element keeps its
        /// own object.
        /// </summary>
        public ModalConfigDangerousBurden FractionedDangerousBurden
        {
            get { return _fractionedDangerousBurden; }
            set { _fractionedDangerousBurden = value; }
        }
        public ModalConfigDuplex FractionedBurden
        {
            get { return _fractionedBurden; }
            set { _fractionedBurden = value; }
        }
        public ModalConfigNewVehicles NewVehiclesClosed
        {
            get { return _newVehiclesClosed; }
            set { _newVehiclesClosed = value; }
        }
        public ModalConfigNewVehicles NewVehiclesFractioned
        {
            get { return _newVehiclesFractioned; }
            set { _newVehiclesFractioned = value; }
        }
    }
}
