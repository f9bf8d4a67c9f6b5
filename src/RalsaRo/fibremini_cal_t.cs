/*
 * Holds a set of calibration values as public fields with no logic; each float is nullable, so a
 * value that has not been set stays null.
 */
using System;

namespace RalsaRo
{
    public class fibremini_cal_t
    {
        public float? V_OTS; public float? V_ATS; public float? kO; public float? Gain; public float? Offset; public float? Revision;
        public float? DACA_Lo; public float? DACA_Hi; public UInt32 OutputMode; public float? RangeLo; public float? RangeHi;
        public float? Rf;

        /// <summary>
        /// Leaves every nullable field null and OutputMode at zero.
        /// </summary>
        public fibremini_cal_t()
        {
            V_OTS = null; V_ATS = null; kO = null; Gain = null; Offset = null; Revision = null;
            DACA_Lo = null; DACA_Hi = null; OutputMode = 0; RangeLo = null; RangeHi = null;
            Rf = null;
        }
    }
}
