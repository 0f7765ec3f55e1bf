/*
 * Distinguishes users, groups and profiles; implicit values make User the default zero.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum UserKindEnum
    {
        User,
        Group,
        Profile
    }
}
