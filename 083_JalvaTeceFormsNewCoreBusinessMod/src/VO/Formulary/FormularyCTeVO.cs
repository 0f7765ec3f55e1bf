/*
 * Holds the full CT-e formulary configuration, serialized under the XML root element Formulary. It
 * carries general settings, one settings object per transport modal, the supplemented-document
 * page layout and the contingency copy count. The constructor creates every section, so a newly
 * built object has no null section to guard against.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalvaTec.eForms.New.Core.VO;
using System.Xml.Serialization;

using JalvaTec.eForms.New.Core.Business.Model.VO.Form;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary
{
    [XmlRoot(ElementName = "Formulary")]
    public class FormularyCTeVO
    {


        #region - Propriedades da classe -

        public long Id { get; set; }

        public GeneralSettingsVO GeneralSettings { get; set; }

        public RoadModalVO RoadModal { get; set; }

        public RailRoadModalVO RailRoadModal { get; set; }

        public WaySewerModalVO WaySewerModal { get; set; }

        public PlaneRoadModalVO PlaneRoadModal { get; set; }

        public CTeSupplementedVO CteSupplemented { get; set; }

        public WayWaterModalVO WayWaterModal { get; set; }
        
        public MultiModalVO MultiModal { get; set; }

        /// <summary>
        /// Quantidade de cópias Autenticadas/Registradas já impressas de uma contingência 
        /// </summary>
        
        public int ContingencyCopiesQuantity { get; set; }

        //Provavelmente vai depreciar, hoje somente na impressão JalvaTec
        //Parametrização de 300 com modal rodoviario e 200 com os demais modais - Conforme Nota Tecnica, vai para documento rodo o tipo 300.
        public RoadModal300VO RoadModal300 { get; set; }


        #endregion

        #region - Construtores -

        /// <summary>
        /// Every reference property, RoadModal300 included, gets its own new instance here.
        /// Removing any of these lines leaves that section null for callers that read it without a
        /// check.
        /// </summary>
        public FormularyCTeVO()
        {
            this.GeneralSettings = new GeneralSettingsVO();

            this.MultiModal = new MultiModalVO();
            this.PlaneRoadModal = new PlaneRoadModalVO();
            this.WaySewerModal = new WaySewerModalVO();


            this.RailRoadModal = new RailRoadModalVO();


            this.RoadModal = new RoadModalVO();
            this.RoadModal300 = new RoadModal300VO();
            this.CteSupplemented = new CTeSupplementedVO();
            this.WayWaterModal = new WayWaterModalVO();

            // Two copies is the starting count until a stored configuration sets another value.
            this.ContingencyCopiesQuantity = 2;
       
        }

        #endregion

    }
}
