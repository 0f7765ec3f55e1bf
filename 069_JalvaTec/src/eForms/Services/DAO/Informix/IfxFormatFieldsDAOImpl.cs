/*
 * Informix format field access, inheriting AbstractFormatFieldsDAOImpl unchanged.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxFormatFieldsDAOImpl : AbstractFormatFieldsDAOImpl
    {
    }
}
