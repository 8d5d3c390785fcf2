/*
 * Several names alias one value, for example SubJuniors, Teens and Y are all 1. Converting such a
 * value back to text may therefore yield any of its aliases.
 */
using System;

namespace Powerlifter.Types
{
    [Serializable]
    public enum DivisionCategory
    {
        SubJuniors = 1,
        SJ = 1,
        Teens = 1,
        T = 1,
        Youths = 1,
        Y = 1,
        Juniors = 2,
        J = 2,
        Open = 3,
        O = 3,
        Seniors = 3,
        SubMasters = 4,
        SM = 4,
        S = 4,
        Masters = 5,
        M = 5
    }
}
