namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310
{
	/// <summary>
	/// IPI stays null until it is assigned and is omitted from the output while null.
	/// </summary>
	public class NFeImpostoDevol310VO : XmlDataBaseClass
	{
        /// <summary>
        /// Campo de declaração de valores do IP incidente na operação de origem
        /// </summary>
        public NFeImpostoDevolIPI310VO IPI;

        /// <summary>
        /// Kept as text and written whether or not the IPI group is present.
        /// </summary>
        public string pDevol = string.Empty;
	}

	/// <summary>
	/// Its single field starts empty, so an assigned but unfilled instance still writes an empty
	/// vIPIDevol element.
	/// </summary>
	public class NFeImpostoDevolIPI310VO : XmlDataBaseClass
	{
        /// <summary>
        /// Valor do IPI devolvido
        /// O campo pode ser utilizado tanto pela pessoa física, quanto pela jurídica.
        /// </summary>
        public string vIPIDevol = string.Empty;
    }
}
