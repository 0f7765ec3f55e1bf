/*
 * Decides whether a CTe form carries the attachment that its XML document calls for.
 * HasModalFormularyCTe parses the XML once, reads the versao attribute of infCte and passes the
 * parsed document to one of two validators. Each validator reads tpCTe first: a complement CTe
 * needs only the supplemented-CTe file, and every other type is checked against the modal code
 * under ide. Within a modal, the sub-case (new vehicles, dangerous goods, closed or fractioned
 * load) is chosen by substring search over the serialized XML, and the matching form property must
 * hold a non-empty FileName. The result is one flag that starts true and can only be cleared.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using System;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    /// <summary>
    /// Has no fields, so each call works only on its arguments and nothing carries over between
    /// calls.
    /// </summary>
    public class XmlDataHelper : IXmlDataHelper
    {

        #region Public Methods

        /// <summary>
        /// This method validate if formulary cte has the correct data for specific modal from CTe when it's needed
        /// </summary>
        /// <param name="eXml">Xml data.</param>
        /// <param name="formularyCTe">Formulary from CTE.</param>
        public bool HasModalFormularyCTe(string eXml, FormularyCTeVO formularyCTe)
        {
            // XDocument.Parse throws XmlException on malformed text and ArgumentNullException on
            // null, so bad input fails here before any check runs.
            XDocument xdoc = XDocument.Parse(eXml);

            string cteVersion = xdoc.FindElement("infCte")
                .FindAttribute("versao")
                .ValueOrDefault();

            // Only these two version strings take the newer rules; any other text, such as "2.00"
            // or "4.01", is judged by the 2.00 rules.
            if (cteVersion.IsEqualsAny("3.00", "4.00"))
            {
                return this.ValidateVersion300(xdoc, formularyCTe);
            }

            return this.ValidateVersion200(xdoc, formularyCTe);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Applies the 3.00/4.00 rules. Road and air each split into a plain case and one marked
        /// case, and the other modals need only their single file.
        /// </summary>
        private bool ValidateVersion300(XDocument xdoc, FormularyCTeVO formularyCTe)
        {
            bool isFormularyOk = true;
            // Serialized once so the tag searches below run on one string instead of walking the
            // tree again.
            string sXml = xdoc.ToString();

            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text. The enum cast accepts any integer, even one with no named member.
            CTeTypeEnum cteTypeEnum = (CTeTypeEnum)Convert.ToInt32(xdoc.FindElement("ide").FindChild("tpCTe").ValueOrDefault());

            // For a complement the modal code is never read, so the form only needs the
            // supplemented-CTe file whatever the modal.
            if (cteTypeEnum == CTeTypeEnum.Complemento)
            {
                // If it is a CTe of Normal or Substitute Type, return if the form has the CTe supplemented in the required component.
                if (string.IsNullOrEmpty(formularyCTe.CteSupplemented.FileName))
                {
                    isFormularyOk = false;
                }
            }
            else
            {
                ModalTypeEnum modalTypeEnum;
                string modeNode = xdoc.FindElement("ide")
                    .FindChild("modal")
                    .ValueOrDefault();

                // The modal code is matched as two-digit text. "1" or " 01" fall to Unknown, and
                // the default case of the switch below then rejects the form.
                switch (modeNode)
                {
                    //Rodoviario
                    case "01":
                        modalTypeEnum = ModalTypeEnum.Road;
                        break;

                    ///Aereo
                    case "02":
                        modalTypeEnum = ModalTypeEnum.PlaneRoad;
                        break;

                    //Aquaviario
                    case "03":
                        modalTypeEnum = ModalTypeEnum.WayWater;
                        break;

                    //Ferroviario
                    case "04":
                        modalTypeEnum = ModalTypeEnum.RailRoad;
                        break;

                    //Dutoviario
                    case "05":
                        modalTypeEnum = ModalTypeEnum.WaySewer;
                        break;

                    //Multimodal
                    case "06":
                        modalTypeEnum = ModalTypeEnum.MultiModal;
                        break;

                    default:
                        modalTypeEnum = ModalTypeEnum.Unknown;
                        break;
                }


                // These defaults stand when no marker tag is found, so a road CTe without
                // veicNovos needs the plain burden file and an air CTe without peri needs the
                // plain air file.
                RoadModalityCTe300Enum roadModalityEnum = RoadModalityCTe300Enum.Burden;
                PlaneModalityEnum planeModalityEnum = PlaneModalityEnum.Air;

                if (modalTypeEnum == ModalTypeEnum.Road)
                {
                    // This is a plain text search of the whole document, so the tag counts
                    // wherever it appears. It must also match exactly: a tag written with
                    // attributes or a namespace prefix does not match.
                    if (sXml.IndexOf("<veicNovos>") != -1)
                        roadModalityEnum = RoadModalityCTe300Enum.NewVehicles;
                }
                else if (modalTypeEnum == ModalTypeEnum.PlaneRoad)
                {
                    // Same whole-document text search as for veicNovos; a literal <peri> anywhere
                    // switches air to the dangerous case.
                    if (sXml.IndexOf("<peri>") != -1)
                        planeModalityEnum = PlaneModalityEnum.Dangerous;
                }

                switch (modalTypeEnum)
                {
                    //Rodoviario
                    case ModalTypeEnum.Road:
                        switch (roadModalityEnum)
                        {
                            //Carga Normal
                            case RoadModalityCTe300Enum.Burden:
                                // The null-conditional makes a missing Burden object count as an
                                // empty name. Example: RoadModal300.Burden is null,
                                // IsNullOrEmpty(null) is true, and the form is rejected.
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal300.Burden?.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;
                            //Carga Novos Veículos
                            case RoadModalityCTe300Enum.NewVehicles:
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal300.NewVehicles?.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;
                        }
                        break;

                    //Ferroviario
                    case ModalTypeEnum.RailRoad:
                        if (string.IsNullOrEmpty(formularyCTe.RailRoadModal?.FileName))
                        {
                            isFormularyOk = false;
                        }
                        break;
                    //Dutoviario
                    case ModalTypeEnum.WaySewer:
                        if (string.IsNullOrEmpty(formularyCTe.WaySewerModal?.FileName))
                        {
                            isFormularyOk = false;
                        }
                        break;
                    //Aéreo
                    case ModalTypeEnum.PlaneRoad:
                        switch (planeModalityEnum)
                        {
                            //Carga Normal
                            case PlaneModalityEnum.Air:
                                if (string.IsNullOrEmpty(formularyCTe.PlaneRoadModal?.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;

                            //Carga Perigosa
                            case PlaneModalityEnum.Dangerous:
                                // Dangerous air cargo is checked through DangerousBurden nested
                                // inside PlaneRoadModal, not through PlaneRoadModal's own
                                // FileName, so a form with only the plain air file fails here.
                                if (string.IsNullOrEmpty(formularyCTe.PlaneRoadModal.DangerousBurden?.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;
                        }
                        break;
                    //Aquaviário
                    case ModalTypeEnum.WayWater:
                        if (string.IsNullOrEmpty(formularyCTe.WayWaterModal?.FileName))
                        {
                            isFormularyOk = false;
                        }
                        break;

                    case ModalTypeEnum.MultiModal:
                        {
                            if (string.IsNullOrEmpty(formularyCTe.MultiModal?.FileName))
                            {
                                isFormularyOk = false;
                            }
                            break;
                        }

                    // Unknown, from any modal text other than "01" to "06", lands here, so an
                    // unreadable modal always rejects the form.
                    default:
                        isFormularyOk = false;
                        break;
                }
            }

            return isFormularyOk;
        }

        /// <summary>
        /// Applies the rules for every version not sent to ValidateVersion300. Road splits into six
        /// cases from the lota value and the veicNovos and peri tags, and air has no
        /// dangerous-cargo case.
        /// </summary>
        private bool ValidateVersion200(XDocument xdoc, FormularyCTeVO formularyCTe)
        {
            bool isFormularyOk = true;
            string sXml = xdoc.ToString();

            CTeTypeEnum cteTypeEnum = (CTeTypeEnum)Convert.ToInt32(xdoc.FindElement("ide").FindChild("tpCTe").ValueOrDefault());

            if (cteTypeEnum == CTeTypeEnum.Complemento)
            {
                // If it is a CTe of Normal or Substitute Type, return if the form has the CTe supplemented in the required component.
                if (string.IsNullOrEmpty(formularyCTe.CteSupplemented.FileName))
                {
                    isFormularyOk = false;
                }
            }
            else
            {
                ModalTypeEnum modalTypeEnum;
                string modeNode = xdoc.FindElement("ide")
                    .FindChild("modal")
                    .ValueOrDefault();

                // Same exact two-digit text match as the newer rules; anything else becomes
                // Unknown and is rejected by the default case further down.
                switch (modeNode)
                {
                    //Rodoviario
                    case "01":
                        modalTypeEnum = ModalTypeEnum.Road;
                        break;

                    ///Aereo
                    case "02":
                        modalTypeEnum = ModalTypeEnum.PlaneRoad;
                        break;

                    //Aquaviario
                    case "03":
                        modalTypeEnum = ModalTypeEnum.WayWater;
                        break;

                    //Ferroviario
                    case "04":
                        modalTypeEnum = ModalTypeEnum.RailRoad;
                        break;

                    //Dutoviario
                    case "05":
                        modalTypeEnum = ModalTypeEnum.WaySewer;
                        break;

                    //Multimodal
                    case "06":
                        modalTypeEnum = ModalTypeEnum.MultiModal;
                        break;

                    default:
                        modalTypeEnum = ModalTypeEnum.Unknown;
                        break;
                }


                // True only when the text contains "<infCTeNorm" and that element's lota child
                // reads exactly "1". The && stops the element lookup when the tag is absent.
                // "<infCTeNorm" has no closing bracket, so a tag with attributes still counts.
                bool isRoad = sXml.IndexOf("<infCTeNorm") > -1 &&
                      xdoc.FindElement("infCTeNorm")
                      .FindChild("lota")
                      .ValueOrDefault() == "1";
                // This is worked out for every non-complement CTe, but the switch below reads it
                // only when the modal is road.
                RoadModalityCTe200Enum roadModalityEnum;

                if (isRoad)
                {
                    // With lota "1" the closed family applies: closed burden by default, then new
                    // vehicles, then dangerous.
                    roadModalityEnum = RoadModalityCTe200Enum.ClosedBurden;

                    if (sXml.IndexOf("<veicNovos>") != -1)
                        roadModalityEnum = RoadModalityCTe200Enum.NewVehiclesClosed;

                    // peri is tested after veicNovos and overrides it. Example: lota "1" with both
                    // tags present yields DangerousBurden, not NewVehiclesClosed.
                    if (sXml.IndexOf("<peri>") != -1)
                        roadModalityEnum = RoadModalityCTe200Enum.DangerousBurden;
                }
                else
                {
                    // Any lota other than "1", or no infCTeNorm at all, selects the fractioned
                    // family.
                    roadModalityEnum = RoadModalityCTe200Enum.FractionedBurden;

                    if (sXml.IndexOf("<veicNovos>") != -1)
                        roadModalityEnum = RoadModalityCTe200Enum.NewVehiclesFractioned;

                    // As in the closed family, peri wins over veicNovos, giving
                    // FractionedDangerousBurden when both tags are present.
                    if (sXml.IndexOf("<peri>") != -1)
                        roadModalityEnum = RoadModalityCTe200Enum.FractionedDangerousBurden;
                }

                // Each case needs exactly one file name. Modal and sub-case pick which RoadModal
                // property, or which top-level modal property, must be non-empty.
                switch (modalTypeEnum)
                {
                    //Rodoviario
                    case ModalTypeEnum.Road:
                        switch (roadModalityEnum)
                        {
                            //Carga Fechada
                            case RoadModalityCTe200Enum.ClosedBurden:
                                // Each of the six road cases reads its own property of RoadModal.
                                // A form with a file only under ClosedBurden fails a fractioned or
                                // new-vehicle CTe.
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal.ClosedBurden.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;

                            //Carga Perigosa
                            case RoadModalityCTe200Enum.DangerousBurden:
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal.DangerousBurden.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;

                            //Carga Fracionada Perigosa
                            case RoadModalityCTe200Enum.FractionedDangerousBurden:
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal.FractionedDangerousBurden.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;

                            //Carga Fracionada
                            case RoadModalityCTe200Enum.FractionedBurden:
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal.FractionedBurden.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;

                            //Carga Fechada Novos Veículos
                            case RoadModalityCTe200Enum.NewVehiclesClosed:
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal.NewVehiclesClosed.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;

                            //Carga Fracionada Novos Veículos
                            case RoadModalityCTe200Enum.NewVehiclesFractioned:
                                if (string.IsNullOrEmpty(formularyCTe.RoadModal.NewVehiclesFractioned.FileName))
                                {
                                    isFormularyOk = false;
                                }
                                break;
                        }
                        break;

                    //Ferroviario
                    case ModalTypeEnum.RailRoad:
                        // Rail, pipeline, air, waterway and multimodal each need only their own
                        // single file under these rules.
                        if (string.IsNullOrEmpty(formularyCTe.RailRoadModal.FileName))
                        {
                            isFormularyOk = false;
                        }
                        break;
                    //Dutoviario
                    case ModalTypeEnum.WaySewer:
                        if (string.IsNullOrEmpty(formularyCTe.WaySewerModal.FileName))
                        {
                            isFormularyOk = false;
                        }
                        break;
                    //Aéreo
                    case ModalTypeEnum.PlaneRoad:
                        // The 2.00 rules do not look for peri on air, so dangerous air cargo is
                        // accepted with just PlaneRoadModal's own file.
                        if (string.IsNullOrEmpty(formularyCTe.PlaneRoadModal.FileName))
                        {
                            isFormularyOk = false;
                        }
                        break;
                    //Aquaviário
                    case ModalTypeEnum.WayWater:
                        if (string.IsNullOrEmpty(formularyCTe.WayWaterModal.FileName))
                        {
                            isFormularyOk = false;
                        }
                        break;

                    case ModalTypeEnum.MultiModal:
                        {
                            if (string.IsNullOrEmpty(formularyCTe.MultiModal.FileName))
                            {
                                isFormularyOk = false;
                            }
                            break;
                        }

                    // Unknown modal, from any code outside "01" to "06", rejects the form here as
                    // in the newer rules.
                    default:
                        isFormularyOk = false;
                        break;
                }
            }

            // True only when the branch taken found a non-empty file name.
            return isFormularyOk;
        }

        #endregion Private Methods

    }
}
