/*
 * Settings root serialised as a Formulary element. It holds general settings, a contingency copy
 * count and one configuration object per transport modal, and the constructor creates each of them
 * so a fresh instance has no null sections.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies
{
    [XmlRoot("Formulary")]
    public class FormularyCTeSimp
    {
        public int Id { get; set; }

        public FormularyCTeSimp()
        {
            // Id starts at -1 and ContingencyCopiesQuantity at 2 until a caller sets them.
            Id = -1;
            ContingencyCopiesQuantity = 2;
            Config = new FormularyConfig();
            RoadModal = new ModalConfigRoad();
            RoadModal300 = new ModalConfigRoad300();
            // WaySewerModal and MultiModal get separate ModalConfigDuplex objects, so changing one
            // does not affect the other.
            WaySewerModal = new ModalConfigDuplex();
            MultiModal = new ModalConfigDuplex();
            WayWaterModal = new ModalConfigWayWater();
            RailRoadModal = new ModalConfigRailRoad();
            PlaneRoadModal = new ModalConfigPlaneRoad();
            SupplementedModal = new ModalConfigSupplemented();
        }

        /// <summary>
        /// Serialised under the element name GeneralSettings instead of the property name.
        /// </summary>
        [XmlElement("GeneralSettings")]
        public FormularyConfig Config { get; set; }
        public int ContingencyCopiesQuantity { get; set; }
        public ModalConfigRoad RoadModal { get; set; }
        public ModalConfigRoad300 RoadModal300 { get; set; }
        public ModalConfigDuplex WaySewerModal { get; set; }
        public ModalConfigDuplex MultiModal { get; set; }
        public ModalConfigWayWater WayWaterModal { get; set; }
        public ModalConfigRailRoad RailRoadModal { get; set; }
        public ModalConfigPlaneRoad PlaneRoadModal { get; set; }

        /// <summary>
        /// Written as CteSupplemented, so renaming this attribute would change the file format.
        /// </summary>
        [XmlElement("CteSupplemented")]
        public ModalConfigSupplemented SupplementedModal { get; set; }
    }
}
