/*
 * Holds the same kind of settings as the CTe formulary, under the root FormularyCTeOS, but with a
 * single RoadModal of the duplex type. The constructor defaults every member, so absent elements
 * never leave nulls.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies
{
    [XmlRoot("FormularyCTeOS")]
    public class FormularyCTeOS
    {
        [XmlElement("GeneralSettings")]
        public FormularyConfig Config { get; set; }
        public int Id { get; set; }

        public int ContingencyCopiesQuantity { get; set; }

        public ModalConfigDuplex RoadModal { get; set; }

        public FormularyCTeOS()
        {
            Id = -1;
            ContingencyCopiesQuantity = 2;
            Config = new FormularyConfig();
            RoadModal = new ModalConfigDuplex();
        }
    }
}
