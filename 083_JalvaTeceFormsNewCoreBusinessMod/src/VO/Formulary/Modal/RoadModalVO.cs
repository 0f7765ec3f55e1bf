/*
 * Combines several burden and new-vehicle sub-objects in one modal object, next to the file names
 * and per-page counts it inherits from ModalDataVO. Each sub-object is itself a ModalDataVO, so it
 * carries its own file names and page counts.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    //Este VO não existe na Road modal Support System, foi criado para poder imprimir vários tipos de documentos diferentes no mesmo boleto.
    public class RoadModalVO : ModalDataVO
    {
        /// <summary>
        /// Every nested object is created when the instance is built, so each getter returns a
        /// ready object unless a caller assigns null through its setter.
        /// </summary>
        private DangerousBurdenVO _dangerousBurden = new DangerousBurdenVO();

        private FractionedDangerousBurdenVO _fractionedDangerousBurden = new FractionedDangerousBurdenVO();

        private FractionedBurdenVO _fractionedBurden = new FractionedBurdenVO();

        private ClosedBurdenVO _closedBurden = new ClosedBurdenVO();

        /// <summary>
        /// Closed and fractioned new-vehicle data are two distinct NewVehiclesVO instances, so
        /// filling one never changes the other.
        /// </summary>
        private NewVehiclesVO _newVehiclesClosed = new NewVehiclesVO();

        private NewVehiclesVO _newVehiclesFractioned = new NewVehiclesVO();

        /// <summary>
        /// Each of these properties simply reads or replaces its backing field, with no checks.
        /// </summary>
        public FractionedDangerousBurdenVO FractionedDangerousBurden 
        { 
            get
            {
                return _fractionedDangerousBurden;
            }
            set
            {
                _fractionedDangerousBurden = value;
            }
        }

        public DangerousBurdenVO DangerousBurden 
        { 
            get
            {
                return _dangerousBurden;
            }
            set
            {
                _dangerousBurden = value;
            }
        }

        public FractionedBurdenVO FractionedBurden 
        { 
            get
            {
                return _fractionedBurden;
            }
            set
            {
                _fractionedBurden = value;
            }
        }

        public ClosedBurdenVO ClosedBurden 
        { 
            get
            {
                return _closedBurden;
            }
            set
            {
                _closedBurden = value;
            }
        }
        public NewVehiclesVO NewVehiclesClosed 
        { 
            get
            {
                return _newVehiclesClosed;
            }
            set
            {
                _newVehiclesClosed = value;
            }
        }

        public NewVehiclesVO NewVehiclesFractioned
        { 
            get
            {
                return _newVehiclesFractioned;
            }
            set
            {
                _newVehiclesFractioned = value;
            }
        }
    }
}
