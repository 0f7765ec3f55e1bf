/*
 * Holds the settings for a CTe formulary as XML, with Formulary as the root element and
 * GeneralSettings as the element for the general config. It also holds an id, a contingency copy
 * count and one settings object per modal. The constructor fills every member, so an element
 * missing from the XML keeps its default instead of leaving a null.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies
{
    [XmlRoot("Formulary")]
    public class FormularyCTe
    {
        [XmlElement("GeneralSettings")]
        public FormularyConfig Config { get; set; }
        public int Id { get; set; }

        public int ContingencyCopiesQuantity { get; set; }


        public ModalConfigRoad RoadModal { get; set; }

        public ModalConfigRoad300 RoadModal300 { get; set; }

        public ModalConfigDuplex WaySewerModal { get; set; }

        public ModalConfigDuplex MultiModal { get; set; }

        public ModalConfigWayWater WayWaterModal { get; set; }

        public ModalConfigRailRoad RailRoadModal { get; set; }

        public ModalConfigPlaneRoad PlaneRoadModal { get; set; }
        [XmlElement("CteSupplemented")]
        public ModalConfigSupplemented SupplementedModal { get; set; }

        public FormularyCTe()
        {
            // When XmlSerializer reads the XML, it runs this constructor and then overwrites only
            // the elements that are present, so Id stays -1 and the copy count stays 2 unless the
            // XML sets them.
            Id = -1;
            ContingencyCopiesQuantity = 2;
            Config = new FormularyConfig();
            RoadModal = new ModalConfigRoad();
            RoadModal300 = new ModalConfigRoad300();
            WaySewerModal = new ModalConfigDuplex();
            MultiModal = new ModalConfigDuplex();
            WayWaterModal = new ModalConfigWayWater();
            RailRoadModal = new ModalConfigRailRoad();
            PlaneRoadModal = new ModalConfigPlaneRoad();
            SupplementedModal = new ModalConfigSupplemented();
        }
    }
}
