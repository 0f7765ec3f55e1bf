/*
 * Two-state flag, and Offline is 0, so an unassigned value reads as Offline.
 */
using System;

namespace TORRELIO.Space.Base.Domain.Enum
{
    public enum StatusSefazEnum
    {
        Online = 1,
        Offline = 0
    }
}
