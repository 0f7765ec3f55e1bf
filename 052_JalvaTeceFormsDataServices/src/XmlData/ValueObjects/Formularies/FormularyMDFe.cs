/*
 * Settings root serialised as FormularyMDFeVO with an upper-case ID element, a settings name,
 * general settings and four modal configurations. The constructor gives each modal its own
 * ModalConfigBase, so none is null or shared. SettingsName is not set there and starts null.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies
{
    [XmlRoot("FormularyMDFeVO")]
    public class FormularyMDFe
    {
        [XmlElement("ID")]
        public int Id { get; set; }

        public string SettingsName { get; set; }

        public FormularyMDFe()
        {
            Id = -1;
            Config = new FormularyConfig();
            RoadModal = new ModalConfigBase();
            RailRoadModal = new ModalConfigBase();
            WayAirModal = new ModalConfigBase();
            WayWaterModal = new ModalConfigBase();
        }

        [XmlElement("GeneralSettings")]
        public FormularyConfig Config { get; set; }
        public ModalConfigBase RoadModal { get; set; }
        public ModalConfigBase RailRoadModal { get; set; }
        public ModalConfigBase WayAirModal { get; set; }
        public ModalConfigBase WayWaterModal { get; set; }
    }
}
