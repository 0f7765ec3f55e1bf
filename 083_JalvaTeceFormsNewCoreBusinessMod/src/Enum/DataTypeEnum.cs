/*
 * Value data types: Number 0, Date 1, String 2.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum DataTypeEnum
    {
        Number = 0,
        Date = 1,
        String = 2
    }
}
