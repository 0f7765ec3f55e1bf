/*
 * Names the Brazilian federative units with explicit two-digit values. The numbers have gaps, so a
 * cast from an int does not always land on a named member.
 */
namespace JalvaTec.eForms.DataServices.Extensions.Helper
{
    public enum StateEnum
    {
        Rondonia = 11,
        Acre = 12,
        Amazonas = 13,
        Roraima = 14,
        Para = 15,
        Amapa = 16,
        Tocantins = 17,
        Maranhao = 21,
        Piaui = 22,
        Ceara = 23,
        RioGrandeDoNorte = 24,
        Paraiba = 25,
        Pernambuco = 26,
        Alagoas = 27,
        Sergipe = 28,
        Bahia = 29,
        MinasGerais = 31,
        EspiritoSanto = 32,
        RioDeJaneiro = 33,
        /// <summary>
        /// Values jump from 35 to 41. Casting an int in a gap, such as 34 or 40, compiles but
        /// yields an unnamed value.
        /// </summary>
        SaoPaulo = 35,
        Parana = 41,
        SantaCatarina = 42,
        RioGrandeDoSul = 43,
        MatoGrossoDoSul = 50,
        MatoGrosso = 51,
        Goias = 52,
        DistritoFederal = 53
    }
}
