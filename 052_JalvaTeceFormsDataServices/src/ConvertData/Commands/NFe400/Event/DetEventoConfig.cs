using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Event
{
    /// <summary>
    /// Regra para extração dos dados do objeto recebido no método Command.Run
    /// </summary>
    public class DetEventoConfig
    {
        /// <summary>
        /// Código a ser definido na tag Codigo do node
        /// <para>Se não for informado será utilizado o nome da tag xml</para>
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Tipo do objeto do Set
        /// </summary>
        public Type Tipo { get; set; }

        /// <summary>
        /// Nome da propriedade do pai para obter o valor do que vai no campo
        /// </summary>
        public string CampoNoPai { get; set; }

        /// <summary>
        /// Código do DetEventoConfig do pai importante para facilitar a navegação no objeto recebido
        /// </summary>
        public string PaiCodigo { get; set; }

        /// <summary>
        /// Número mínimo de campos para não desconsiderar a tag
        /// </summary>
        public int CamposMinimos { get; set; }

        /// <summary>
        /// Delegate para obter o pai do objeto atual
        /// </summary> 
        public Func<object, object> ObterPai { get; set; }
    }
}
