namespace JalvaTec.eForms.DataServices.XmlData.Masks
{
    /// <summary>
    /// Interface para mascara
    /// </summary>
    public interface IMask
    {
        /// <summary>
        /// Converte a string para sua forma mascarada definida.
        /// </summary>
        /// <param name="value">Valor a ser mascarado.</param>
        /// <returns>Valor mascarado.</returns>
        string Format(string value);
    }
}
