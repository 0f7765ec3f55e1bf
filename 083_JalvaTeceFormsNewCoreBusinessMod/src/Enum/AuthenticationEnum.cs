/*
 * Authentication choices 0 to 3, each with a Description attribute holding its display text. None
 * is the last value, 3, not 0.
 */
using System;
using System.ComponentModel;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum AuthenticationEnum
    {
        [Description("Login")]
        Login = 0,

        [Description("CRAM5")]
        CRAM5 = 1,

        [Description("NTLM")]
        NTLM = 2,

        [Description("Nenhum")]
        None = 3
    }
}
