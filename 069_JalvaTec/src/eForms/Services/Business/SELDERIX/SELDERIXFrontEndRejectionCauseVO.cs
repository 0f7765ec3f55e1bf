using System;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    /// <summary>
    /// Classe que armazena as informações das causas de retorno.
    /// </summary>
    public class SELDERIXFrontEndRejectionCauseVO
    {
        /// <summary>
        /// Defaults to 0 until the code is assigned.
        /// </summary>
        private int _code;
        /// <summary>
        /// Propriedade que armazena o código da rejeição.
        /// </summary>
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _description;
        /// <summary>
        /// Propriedade que armazena a descrição da rejeição.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Método de sobrescrita para exibição das propriedades para o usuário.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shown as code, a hyphen, then the description; code 204 with description X displays
            // as "204 - X". A null description leaves only "204 - ".
            return String.Format("{0} - {1}", _code, _description);
        }
    }
}
