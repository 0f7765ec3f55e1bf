/*
 * Connection state. Offline is 0, so a default value reads as Offline.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ConnectionStatusEnum
    {
        Offline = 0, Online = 1
    }
}
