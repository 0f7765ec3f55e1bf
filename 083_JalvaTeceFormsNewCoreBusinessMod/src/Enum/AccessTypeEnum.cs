/*
 * Access types are numbered 0 to 3, with None set apart at 99.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum AccessTypeEnum
    {
        Express = 0,

        Conventional = 1,

        Supplier = 2,

        Transporter = 3,

        None = 99
    }
}
