using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FormatField
{
    /// <summary>
    /// Classe que carrega os campos que podem gerar alterações no layout do boleto em um xml e depois salva no banco de dados
    /// campos para Alteraçãoes condicionais
    /// </summary>
    public class FormatFieldsVO : Entity
    {
        /// <summary>
        /// This is set only through the Xml setter and is null until then.
        /// </summary>
        private FormatFieldsConfigXml _xmlObject;

        /// <summary>
        ///     Nome do ConfigFile
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        ///     Id do tipo de campos para FormatFields.
        /// </summary>
        public virtual short Type { get; set; }

        /// <summary>
        ///     XML que será salvo no banco de dados.
        /// </summary>
        public virtual string Xml
        {
            get
            {
                // The text is rebuilt from _xmlObject on every read and is not cached.
                return SerializeHelper.Serialize(_xmlObject, false);
            }
            set
            {
                _xmlObject = (FormatFieldsConfigXml)SerializeHelper.Deserialize(value, typeof(FormatFieldsConfigXml));
            }
        }
    }
}
