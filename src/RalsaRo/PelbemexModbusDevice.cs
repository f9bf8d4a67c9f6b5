using System;
using System.Collections.Generic;

using TickCount = System.Int64;
using SID       = System.UInt32;


namespace RalsaRo
{
	#region Device definition structures

	/// <summary>
	/// Structure to store details on the calibrated temperature ranges
	/// </summary>
	/// <remarks> 
	/// This structure stores a text string that is written to the combo boxes in the UI to identify the temperature range
    /// e.g. "0 to 200 deg.C, 15 ms"
	/// </remarks>
	public struct PelbemexTemperatureRange
	{
		/// <summary>
		/// The fields are readonly, so a range is fixed once built; to change one, replace the
		/// whole struct.
		/// </summary>
		public readonly string RangeName;
		public readonly float RangeLow;
		public readonly float RangeHigh;

		public PelbemexTemperatureRange(string rangename, float rangelow, float rangehigh)
		{
			RangeName = rangename;
			RangeLow = rangelow;
			RangeHigh = rangehigh;
		}
	}

    // this structure is used to populate the sensor type combo box in the config utility
    // which is populated with strings like "3M-PM-100" for PelbemexDevices based on the 
    // Pyromini family
	public struct PelbemexFixedTemperatureRange
	{
		public readonly string RangeName;
		public readonly int RangeNumber;
		public readonly float RangeLow;
		public readonly float RangeHigh;
		/// <summary>
		/// K is stored as given; nothing here checks its sign or size.
		/// </summary>
		public readonly float K;
		/// <summary>
		/// A null threshold means the range was built without one, because the parameter defaults
		/// to null and the constructor copies it unchanged.
		/// </summary>
		public readonly float? Threshold;

		/// <summary>
		/// RangeLow is never checked against RangeHigh, so callers must pass them in order.
		/// </summary>
		public PelbemexFixedTemperatureRange(string fixedrangename, int fixedrangenumber, float rangelow, float rangehigh, float k, float? threshold = null)
		{
			RangeName = fixedrangename;
            RangeNumber = fixedrangenumber;
            RangeLow = rangelow;
            RangeHigh = rangehigh;
			K = k;
			Threshold = threshold;
		}
	}

	/// <summary>
	/// Structure to store details on the calibrated sensor fields of view
	/// </summary>
	/// <remarks>
	/// This structure stores a text string to write to the sensors combo box that reflects the target distance and pyrometer field
	/// of view that the device was calibrated for
	/// e.g. "2 mm Target, 7:1 FOV"
	/// </remarks>
	public struct PelbemexFieldOfView
	{
		public readonly string FOVName;
		/// <summary>
		/// The number, not the name, identifies the entry; two entries may share a display name.
		/// </summary>
		public readonly int FOVNumber;

		public PelbemexFieldOfView(string fovname, int fovnumber)
		{
			FOVName = fovname;
			FOVNumber = fovnumber;
		}
	}


	/// <summary>
	/// Structure for Sensor Type List
	/// </summary>
	public struct PelbemexSensorTypeName
	{
		public readonly string SensorTypeName;
		public readonly int SensorTypeNumber;

		public PelbemexSensorTypeName(string sensortypename, int sensortypenumber)
		{
			SensorTypeName = sensortypename;
			SensorTypeNumber = sensortypenumber;
		}
	}

	/// <summary>
	/// Structure to store details on the calibrated fibre lengths for the FireFly device
	/// </summary>
	/// <remarks > 
    /// The FireFly device is calibrated with different multipliers applied to the kO scale factor for different fibre lengths
    /// </remarks>
	public struct PelbemexFibreLength
    {
        public readonly string FibreLengthName;
        public readonly int FibreLengthNumber;
		/// <summary>
		/// A multiplier of 1 leaves kO unchanged, and 2 doubles it for that fibre length.
		/// </summary>
		public readonly float kOMultiplier;

        public PelbemexFibreLength(string fibrelengthname, int fibrelengthnumber, float kOmultiplier)
        {
            FibreLengthName = fibrelengthname;
            FibreLengthNumber = fibrelengthnumber;
			kOMultiplier = kOmultiplier;
		}
    }

	public struct PelbemexOutput
	{
		public readonly string OutputName;
		public readonly int OutputID;
		/// <summary>
		/// OutputLow and OutputHigh are in OutputUnits; CalLowName and CalHighName label the two
		/// calibration points.
		/// </summary>
		public readonly float OutputLow;
		public readonly float OutputHigh;

		public readonly string OutputUnits;
		public readonly string CalLowName;
		public readonly string CalHighName;

		public PelbemexOutput(string outputname, int outputid, float outputlow, float outputhigh, string outputunits, string callowname, string calhighname)
		{
			this.OutputName = outputname;
			this.OutputID = outputid;
			this.OutputLow = outputlow;
			this.OutputHigh = outputhigh;

			this.OutputUnits = outputunits;
			this.CalLowName = callowname;
			this.CalHighName = calhighname;
		}
	}

	public struct PelbemexOutputType {
		public readonly string OutputTypeName;
		public readonly int OutputTypeID;

		public PelbemexOutputType(string outputtypename, int outputtypeid)
		{
			this.OutputTypeName = outputtypename;
			this.OutputTypeID = outputtypeid;
		}
	}

	public struct PelbemexOutputMode
	{
		public readonly string OutputModeName;
		/// <summary>
		/// The value is stored as given and is not checked against the device mode codes.
		/// </summary>
		public readonly int OutputModeValue;

		public PelbemexOutputMode(string outputmodename, int outputmodevalue)
		{
			this.OutputModeName = outputmodename;
			this.OutputModeValue = outputmodevalue;
		}
	}

	public struct PelbemexOutputSettings
	{
		/// <summary>
		/// These hold the DAC values for the low and high output ends, and nothing here checks that
		/// Lo is below Hi.
		/// </summary>
		public readonly float DAC_Lo;
		public readonly float DAC_Hi;

		public PelbemexOutputSettings(float dac_lo, float dac_hi)
		{
			this.DAC_Lo = dac_lo;
			this.DAC_Hi = dac_hi;
		}
	}


	#endregion
}
