/*
 * Three plain data holders: one for a sensor's identity and its measured or configured values, one
 * for calibration values and serial numbers, and one for a single mode word. They have only
 * constructors and share no state, so callers set and read the public fields directly. Each
 * constructor sets whole-number fields to 0 and nullable floats to null, so a float that was never
 * assigned stays distinct from a real 0.0.
 */
namespace RalsaRo
{
    public class extemp_mini_t
    {
        public ushort ModbusAddr;
        public ushort SenType;
        public ushort SenFOV;
        public uint SerialNo;

        public float? Temperature;
        public float? SensorTemp;
        public float? MaxTemp;
        public float? MinTemp;
        public float? AverageTemp;
        public float? FilteredTemp;
        public float? PCBTemp;
        /// <summary>
        /// This is a ushort rather than a bool, so it can hold values other than 0 and 1, and
        /// nothing here limits it.
        /// </summary>
        public ushort ReflectedOnOff;
        public float? ReflectedTemp;
        public float? T_Low;
        public float? T_High;
        public ushort SystemStatus;
        public float? AveragePeriod;
        /// <summary>
        /// This is a non-nullable enum, so it cannot start as unset like the floats; the
        /// constructor sets it to HoldOff.
        /// </summary>
        public ProcessingType HoldMode;
        public float? HoldPeriod;
        public float? Emissivity;

        public extemp_mini_t()
        {
	        ModbusAddr      = 0;
	        SenType         = 0;
	        SenFOV          = 0;
	        SerialNo        = 0;
	        Temperature     = null;
	        SensorTemp      = null;
	        MaxTemp         = null;
	        MinTemp         = null;
	        AverageTemp     = null;
	        FilteredTemp    = null;
	        PCBTemp         = null;
            ReflectedOnOff  = 0;
	        ReflectedTemp   = null;
	        T_Low           = null;
	        T_High          = null;
	        SystemStatus    = 0;
	        AveragePeriod   = null;
	        HoldMode        = ProcessingType.HoldOff;
	        HoldPeriod      = null;
            Emissivity      = null;
        }
    }

    public class extemp_mini_cal_t
    {
        public float? V_OTS;
        public float? V_ATS;
        public float? kO;         
        public float? Gain;
        public float? Offset;
        public float? Revision;
        public float? DACA_Lo;
        public float? DACA_Hi;
		/// <summary>
		/// OutputMode and the three serial and batch numbers are uints, not nullable, so until they
		/// are assigned they read as 0 rather than null.
		/// </summary>
		public uint OutputMode;
		public float? RangeLo;
		public float? RangeHi;
		public float? Voltage3;
		public float? GainR;
		public float? OffsetR;
		public float? kRo;
		public float? Gcomp_scale;

		public uint PCB_SerialNo;
		public uint Enclosure_SerialNo;
        public uint Metalwork_BatchNo;

        public extemp_mini_cal_t()
        {
            V_OTS               = null;
            V_ATS               = null;
            kO                  = null;
            Gain                = null;
            Offset              = null;
            Revision            = null;
            DACA_Lo             = null;
            DACA_Hi             = null;
		    OutputMode          = 0;
		    RangeLo             = null;
		    RangeHi             = null;
		    Voltage3            = null;
		    GainR               = null;
		    OffsetR             = null;
		    kRo                 = null;
		    Gcomp_scale         = null;
		    PCB_SerialNo        = 0;
		    Enclosure_SerialNo  = 0;
            Metalwork_BatchNo   = 0;
        }
    }

    public class extemp_mini_unlock_t
    {
	    /// <summary>
	    /// This is the class's only field. It starts at 0 and is not range-checked.
	    /// </summary>
	    public ushort Mode;

        public extemp_mini_unlock_t() 
        {
            Mode = 0;
	    }
    }
}
