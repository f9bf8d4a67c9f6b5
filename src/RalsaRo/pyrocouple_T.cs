using System;

namespace RalsaRo
{
    // This is the structure which holds all of the information relating to a single unit
	public class pyrocouple_t 
	{
		// Sensor Type
		public ushort   SenType;											
		
		// Output Type
		public ushort   OutputType;

		// User Serial Number
		public uint     SerialNo;
        /// <summary>
        /// Nullable so a revision can be absent; callers must check HasValue before reading Value.
        /// </summary>
        public Nullable<float> Revision;
		
		// Low Temperature
        public Nullable<float> T_Low;

		// High Temperature
        public Nullable<float> T_High;
		
        // ReflectedOn/Off
        public ushort   ReflectedOnOff;

		// Reflected Temp 
        public Nullable<float> ReflectedTemp;												

		// Emissivity
        public Nullable<float> Emissivity;												

		// Transmissivity
        public Nullable<float> Transmissivity;											

        /// <summary>
        /// Nullable like the other calibration values, so an unset factor stays distinguishable
        /// from a real zero.
        /// </summary>
        public Nullable<float> kO;

        /// <summary>
        /// Lower end of the voltage output range; paired with DACV_Hi below, and each may be null
        /// independently.
        /// </summary>
        public Nullable<float> DACV_Lo;
		
        /// <summary>
        /// Upper end of the voltage output range; paired with DACV_Lo, and nothing here enforces
        /// that it exceeds DACV_Lo.
        /// </summary>
        public Nullable<float> DACV_Hi;
		
        // ***************
        // LowIout 
        // ***************								
        public Nullable<float> DACI_Lo;
		
        // ***************
        // HighIout 
        // ***************								
        public Nullable<float> DACI_Hi;	
	
		// ***************
		// LowVout 2
		// ***************	
        public Nullable<float> DACV_Lo2;								
		
		// ***************
		// HighVout 2 
		// ***************	
        public Nullable<float> DACV_Hi2;								
		
        /// <summary>
        /// Lower end of the input range; paired with VIN_Hi, and either may be null independently.
        /// </summary>
        public Nullable<float> VIN_Lo;

        /// <summary>
        /// Upper end of the input range; nothing here enforces that it exceeds VIN_Lo.
        /// </summary>
        public Nullable<float> VIN_Hi;	
		
		// ***************
		// Lock ID1
		// ***************	
		public ushort   ID1; 								
		
		// ***************
		// Lock ID2
		// ***************	
		public ushort   ID2 ;								
		
		// ***************
		// Lock ID3
		// ***************	
		public ushort   ID3 ;								
		
		// ***************
		// Lock ID4
		// ***************	
		public ushort   ID4 ;								
		
		// ***************
		// Gain
		// ***************	
        public Nullable<float> Gain;											
		
		// ***************
		// DC offset
		// ***************	
        public Nullable<float> Offset; 											
		
        /// <summary>
        /// Nullable, so an unset value stays distinct from zero; check HasValue before arithmetic,
        /// since lifted operators yield null.
        /// </summary>
        public Nullable<float> kV2;

        /// <summary>
        /// Default field value until assigned; code reading it must handle that case before use.
        /// </summary>
        public PelbemexDetectorConfig Config;

        // ***************
        // Case Style
        // ***************	
        public ushort Case_Style = 65;										
		
		// ***************
		// TP Type
		// ***************	
		public ushort TP_Type = 1; 											
		
		// ***************
		// Sensor FOV
		// ***************	
		public ushort 	SenFOV;											
		
		// ***************
		// Diagnostic
		// ***************	
		public ushort 	Error;		
								
		
		// ***************
		// Output Mode
		// ***************	
		public ushort 	OutputMode;	
		
		// ***************
		// Calibration Mode
		// ***************
		public ushort 			CalMode;								

		// Hold Mode
        public ProcessingType HoldMode = ProcessingType.HoldOff;
		
		// Hold Period in seconds
        public Nullable<float> HoldPeriod;		
		
		// ***************
		// Average Period
		// ***************																
        public Nullable<float> AveragePeriod;
		
		// ***************
		// Average Temperature								
		// ***************	
        public Nullable<float> AverageTemp;									
		
		// ***************
		// Lowest Temperature
		// ***************	
        public Nullable<float> MinTemp;		

		// ***************
		// Highest Temperature	
		// ***************	
        public Nullable<float> MaxTemp;										
		
		// ***************
		// Filtered Temperature	
		// ***************	
        public Nullable<float> FilteredTemp;		

        /// <summary>
        /// Live reading; null means no value is held, and lifted comparisons with null evaluate to
        /// false.
        /// </summary>
        public Nullable<float> Temperature;		
		
		// ***************
		// Sensor Temperature
		// ***************	
        public Nullable<float> SensorTemp;									
		
		// ***************
		// Ambient Temperature
		// ***************	
        public Nullable<float> CJTemp;
       
		// *******************
		// Measurement Result
		// *******************	
		
		// ***************
		// Output Voltage High    
		// ***************	
        public Nullable<float> V_OTS;											
		
		// ***************
		// Output Voltage Low						
		// ***************	
        public Nullable<float> V_OTS2;
		
		// ***************
		// Ambient Temperature						
		// ***************	
        public Nullable<float> V_CJ;
       

		// ***************
		// Pyrocouple 2 - Only used for 2C							
		// ***************	
        public Nullable<float> V_IN;
		

		// **************************** Statistics data ******************************** //				

		// ***************							
		// Measured Failed							
		// ***************	
        public uint FailCount;

		// ***************								
		// Measured successfully								
		// ***************								
        public uint SuccessCount;

        /// <summary>
        /// Like the other counters this is a uint, so it wraps back to zero after 4294967295 in the
        /// default unchecked context rather than throwing.
        /// </summary>
        public uint MatchCount;
		

		// ***************							
		// Measured Spike								
		// ***************	
        public uint SpikeCount;
		

		// ***************							
		// Ta count								
		// ***************	
        public uint Ta_Count;	
    };
}
