/*
 * Bit flags that can be combined: EAPTLS | PAP equals 5.
 */
using System;

namespace SSHManWeb.Shared.Models
{
    [Flags]
    public enum RADIUSAlgorithmEnum
    {
        None = 0,
        EAPTLS = 1 << 0,
        EAPTTLS = 1 << 1,
        PAP = 1 << 2
    }
}
