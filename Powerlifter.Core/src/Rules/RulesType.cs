/*
 * Identifies a rule set by a fixed integer. The values are explicit, so the listing order, with 9
 * to 11 placed after 19, does not change the stored or serialized numbers.
 */
using System;

namespace Powerlifter.Rules
{
    [Serializable]
    public enum RulesType
    {
        IPF = 1,
        GPC = 2,
        WPC = 3,
        WUAP = 4,
        IPC = 5,
        WPF = 6,
        IRP = 7,
        IWF = 8,

        GPA = 12,
        IPO = 13,
        IPF_FPF = 14,
        WRPF = 15,
        IAAF = 16,
        IAAF_CAS = 17,
        XPC = 18,
        IPSF = 19,

        GPC_FCST_SAST = 9,
        IWF_CSV = 10,
        IWF_SZV = 11
    }
}
