/*
 * MDFe general settings that hold the automatic-field entries; the list starts empty rather than
 * null, so items can be added at once.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.General_Settings
{
    public class MDFeGeneralSettingsVO
    {
        public MDFeGeneralSettingsVO()
        {
            AutomaticFields = new List<TORRELIOAutomaticFieldsVO>();
        }

        public List<TORRELIOAutomaticFieldsVO> AutomaticFields { get; set; }
    }
}
