/*
 * Selects which pair of Conexao rows the database routines check and insert.
 */
namespace JalvaTec.eForms.CreateConnections
{
    public enum ConnectionKind
    {
        CTe = 0,
        MDFe = 1
    }
}
