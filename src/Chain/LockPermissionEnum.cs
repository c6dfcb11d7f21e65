/*
 * Permission bits that combine within one byte, so Insert | Update gives 6, and UnlockableHashBase
 * writes the result as one byte.
 */
using System;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [Flags]
    public enum LockPermissionEnum : byte
    {
        None = 0b0000_0000,
        ReadOnly = 0b0000_0001,

        Insert = 0b0000_0010,
        Update = 0b0000_0100,
        Delete = 0b0000_1000,
        AlterSchema = 0b0001_0000,
        AlterLock = 0b0010_0000
    }
}
