/*
 * Holds the MDF-e formulary configuration: a settings name, general settings and one settings
 * object for each of four transport modals. The constructor creates every section, so none starts
 * null.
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
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal_MDFe;
using JalvaTec.eForms.New.Core.Business.Model.VO.General_Settings;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary
{
    public class FormularyMDFeVO
    {
        #region - Propriedades da classe -

        public int ID { get; set; }

        public string SettingsName { get; set; }

        /// <summary>
        /// Configurações gerais que serão utilizadas no formulário de MDF-e
        /// </summary>
        public MDFeGeneralSettingsVO GeneralSettings { get; set; }

 
        public MDFeRailRoadModalVO RailRoadModal { get; set; }

        public MDFeRoadModalVO RoadModal { get; set; }

        public MDFeWayAirModalVO WayAirModal { get; set; }

        public MDFeWayWaterModalVO WayWaterModal { get; set; }
        #endregion

        #region - Construtores -

        /// <summary>
        /// Sections are created before ID is set, and none depends on another, so the order of
        /// these assignments does not matter.
        /// </summary>
        public FormularyMDFeVO()
        {
            this.WayWaterModal = new MDFeWayWaterModalVO();
            this.WayAirModal = new MDFeWayAirModalVO();
            this.RoadModal= new MDFeRoadModalVO();
            this.RailRoadModal = new MDFeRailRoadModalVO();
            this.GeneralSettings = new MDFeGeneralSettingsVO();
            // ID starts at -1 instead of the int default 0. A fresh instance can then be told
            // apart from one whose ID was set to 0.
            this.ID = -1;
        }
        #endregion
    }
}
