/*
 * Holds settings shared by CT-e formulary sections: a settings name and a list of automatic
 * fields. The constructor creates an empty list, so callers can add to it without a null check.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary
{
   public class GeneralSettingsVO
    {
        #region - Construtores - 

        public GeneralSettingsVO()
        {
            this.AutomaticFields = new List<TORRELIOAutomaticFieldsVO>();
        }

        #endregion

        #region - Propriedades da Classe -

        public List<TORRELIOAutomaticFieldsVO> AutomaticFields { get; set; }

        /// <summary>
        /// Nome de identificação das configurações específicas selecionadas para os formulários
        /// </summary>
        public string SettingsName { get; set; }


        #endregion
    }
}
