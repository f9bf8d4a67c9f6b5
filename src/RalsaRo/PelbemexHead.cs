/*
 * Drives one sensing head over a modbus request list: the constructor queues three repeating reads
 * (the 40-register head block, 32 EEPROM words and 32 RAM words), and their callbacks Process,
 * ProcessEEPROM and ProcessRAM decode the shared byte buffers into the head_t, head_eeprom_t and
 * head_ram_t caches. Get returns cached values by name, and Command returns option tables or
 * queues one-shot writes. Writes copy values into _WriteData at the same byte offsets the read
 * buffer uses and queue requests whose callback, ProcessWrite, counts them down. WritePending
 * stays true until those writes settle and the next head read succeeds. Calibrate derives gain and
 * offset from two reference points, queues their writes and keeps a CSV row describing the result.
 */
using System;
using System.Text;
using System.Timers;
using PelbeDex.LookupTables;

namespace RalsaRo
{
    /// <summary>
    /// Detector choice offered by Command("GetDetectorTypes"); the Case_Style and TP_Type pairs are
    /// written to the head by WriteDetectorType and matched back in Get("DetectorType") and
    /// Calibrate.
    /// </summary>
    public struct PelbemexDetectorType
    {
        public string DetectorName;
        public ushort Case_Style;
        public ushort TP_Type;
        public float kV2;

        public PelbemexDetectorType(string detectorname, ushort casestyle, ushort tptype, float kv2)
        {
            DetectorName = detectorname;
            Case_Style = casestyle;
            TP_Type = tptype;
            kV2 = kv2;
        }
    }

    /// <summary>
    /// Internal gain option from Command("GetInternalGains"); only the low four bits of Value reach
    /// the head, in byte 46 of the write buffer.
    /// </summary>
    public struct PelbemexDetectorInternalGain
    {
        public string Description;
        public ushort Value;

        public PelbemexDetectorInternalGain(string description, ushort value)
        {
            Description = description;
            Value = value;
        }
    }

    /// <summary>
    /// Eight configuration fields that the head packs one per byte into four registers at aConfig;
    /// the constructor's values are the defaults WriteDetectorInternalGain sends for every field
    /// except Gain.
    /// </summary>
    public class PelbemexDetectorConfig
    {
        public ushort Filter_Coefficient_IIR;
        public ushort Ambient_Sensor_Type;
        public ushort PWM_Data;
        public ushort IR_Sensor_Count;
        public ushort Sign;
        public ushort Filter_Coefficient_FIR;
        public ushort Gain;
        public ushort Calibration;

        public PelbemexDetectorConfig()
        {
            Filter_Coefficient_IIR = 4;
            Ambient_Sensor_Type = 0;
            PWM_Data = 3;
            IR_Sensor_Count = 1;
            Sign = 1;
            Filter_Coefficient_FIR = 6;
            Gain = 5;
            Calibration = 2;
        }
    }

    /// <summary>
    /// Decoded copy of the head's register block, as built by Process. Nullable members stay null
    /// until the first successful read, so Get returns null for them until then.
    /// </summary>
    public class head_t
    {
        /* Raw data available from the head */
        public float? V_OTS;
        public float? V_OTS2;
        public float? To1;
        public float? To2;
        public float? SensorTemp;
        /* Processed values */
        public float? FilteredTemp;

        /* Configuration and configuration dependent values */
        public ushort Case_Style;
        public ushort TP_Type;
        public ushort SenFOV;
        public ushort Power;
        public float? Offset;
        public float? Gain;
        public float? kV2;

		/* Configuration dependent values */
		public PelbemexDetectorConfig Config;
		
		public head_t()
        {
            V_OTS = null;
            V_OTS2 = null;
            To1 = null;
            To2 = null;
            SensorTemp = null;
            FilteredTemp = null;

            Case_Style = 0;
            TP_Type = 0;
            SenFOV = 0;
            Power = 0;
            Offset = null;
            Gain = null;
			Config = null;
            kV2 = null;
        }

        /* Used to determine if any relevant values have changed */
        public bool SettingsChanged(head_t newdata)
        {
            // Only configuration fields are compared, not the readings, so changing measurements
            // alone never raise UpdateRequest.
            if (Case_Style != newdata.Case_Style) return true;
            if (TP_Type != newdata.TP_Type) return true;
            if (SenFOV != newdata.SenFOV) return true;
            if (Power != newdata.Power) return true;
            // Offset, Gain and kV2 use lifted nullable comparison, so null against a value counts
            // as a change.
            if (Offset != newdata.Offset) return true;
            if (Gain != newdata.Gain) return true;
            // If every field so far matches, the Config comparisons below dereference both Config
            // members, so both must be non-null at that point.
            if (kV2 != newdata.kV2) return true;
            /* configuration dependent parameters */
            if (Config.Filter_Coefficient_IIR != newdata.Config.Filter_Coefficient_IIR) return true;
            if (Config.Ambient_Sensor_Type != newdata.Config.Ambient_Sensor_Type) return true;
            if (Config.PWM_Data != newdata.Config.PWM_Data) return true;
            if (Config.IR_Sensor_Count != newdata.Config.IR_Sensor_Count) return true;
            if (Config.Sign != newdata.Config.Sign) return true;
            if (Config.Filter_Coefficient_FIR != newdata.Config.Filter_Coefficient_FIR) return true;
            if (Config.Gain != newdata.Config.Gain) return true;
            if (Config.Calibration != newdata.Config.Calibration) return true;

            return false;
        }
    }

    /// <summary>
    /// Cache of the 32 EEPROM words read by the second repeating request and decoded by
    /// ProcessEEPROM; Calibrate copies words 28 to 31 into its record and GetEEPROMString prints
    /// all of them.
    /// </summary>
    public class head_eeprom_t
    {
        /* eeprom data is 8 pages of eight 16 bit data lines
         * each page can be locked separately and the 8th page can be locked and made 
         * read only permanently
         */

        public ushort[] data;
      
        public head_eeprom_t()
        {
            /* allocate data space */
            data = new ushort[32];
        }
		
		/* Used to determine if any relevant values have changed */
		public bool EEPROMChanged(head_eeprom_t neweeprom)
		{
			// Stops at the first differing word; neweeprom.data must hold at least 32 entries or
			// this throws IndexOutOfRangeException.
			for (int i = 0; i < 32; ++i) 
			{
				if (data[i] != neweeprom.data[i]) return true;
			}
			return false;
		}
    }

    /// <summary>
    /// Cache of the 32 RAM words filled in place by ProcessRAM; nothing compares it, so RAM changes
    /// never set UpdateRequest.
    /// </summary>
    public class head_ram_t
    {
        public ushort[] data;
        public head_ram_t()
        {
            /* allocate data space */
            data = new ushort[32];
        }
    }
    /// <summary>
    /// id, data_valid, _SlaveAddress and _RequestList are not declared here and come from
    /// PelbemexModbusDevice; Process overrides its base version.
    /// </summary>
    public class PelbemexHead : PelbemexModbusDevice
	{
		/// <summary>
		/// Modbus register addresses of the head block fields; a float or Int32 field spans two
		/// 16-bit registers, which is why aV_OTS2 follows aV_OTS by two.
		/// </summary>
		public enum head_address_t
        {
            aV_OTS = 0,
            aV_OTS2 = 2,
            aSensorTemp = 4,
            aTo1 = 6,
            aTo2 = 7,
            aCase_Style = 8,
            aTP_Type = 9,
            aSenFOV = 10,
            aPower = 11,
            aOffset = 12,
            aGain = 18,
            aConfig = 20,
            akV2 = 24,
            aRevision = 26,
        }

        /// <summary>
        /// Byte offsets of the same fields inside _ReadData and _WriteData, two bytes per register,
        /// for example aGain 18 at byte 36 and aConfig 20 at byte 40.
        /// </summary>
        public enum head_index_t
        {
            iV_OTS = 0,
            iV_OTS2 = 4,
            iSensorTemp = 8,
            iTo1 = 12,
            iTo2 = 14,
            iCase_Style = 16,
            iTP_Type = 18,
            iSenFOV = 20,
            iPower = 22,
            iOffset = 24,
            iGain = 36,
            iConfig = 40,
            ikV2 = 48,
            iRevision = 50,
        }

        /// <summary>
        /// Start register of the EEPROM block read by the second repeating request into _EEPROMData
        /// from byte 0.
        /// </summary>
        public enum head_eeprom_address_t
        {
            aData = 4096,
        }

        public enum head_eeprom_index_t
        {
            iData = 0,
        }

        /// <summary>
        /// Start register of the RAM block read by the third repeating request into _RAMData from
        /// byte 0.
        /// </summary>
        public enum head_ram_address_t :int
        {
            aData = 8192,
        }

        public enum head_ram_index_t
        {
            iData = 0,
        }

        /// <summary>
        /// 80 bytes hold the 40 registers the head read requests; the EEPROM and RAM sizes are 64
        /// bytes for their 32 registers each.
        /// </summary>
        private const int head_memory_size = 80;
        private const int head_eeprom_memory_size = 128 / 2;
        private const int head_ram_memory_size = 128 / 2;
        /// <summary>
        /// Reported through Get("RangeMin") and Get("RangeMax"); nothing in this class clamps
        /// readings to them.
        /// </summary>
        private const float RangeMin = -20.0f;
        private const float RangeMax = 1000.0f;

        /* read buffer stores memory starting from address 0x0000 to 0x0039 */
        protected byte[] _ReadData;
        /* write buffer */
        protected byte[] _WriteData;
        /* eeprom read buffer */
        protected byte[] _EEPROMData;
        /* ram read buffer */
        protected byte[] _RAMData;

        /* register cache */
        public head_t data;
        public head_eeprom_t eeprom;
        public head_ram_t ram;
		/// <summary>
		/// Set by ProcessEEPROM and ProcessRAM on success and cleared after ten failures; while
		/// false the string getters print a message instead of the words.
		/// </summary>
		bool eeprom_valid;
        bool ram_valid;

        /* Number of writes in progress */
        protected int _WritePending;
        /* did the last write succeed */
        protected bool _PostWritePending;

        /* Error ocurred when writing to the head */
        protected bool _WriteError;

        /// <summary>
        /// Read-and-clear flag: Process and ProcessEEPROM set it when configuration or EEPROM
        /// contents change, and Get("UpdateRequest") returns it once and resets it.
        /// </summary>
        protected bool UpdateRequest;

        /// <summary>
        /// Crunch is called with false on temperatures (SensorTemp, Ta, Tlow, Thigh) and with true
        /// on the combined value whose result becomes FilteredTemp; Calibrate treats a NaN result
        /// as out of range.
        /// </summary>
        protected LookUp Table;
        
        /// <summary>
        /// CSV row built by the last successful Calibrate, columns in the order of GetCalHeader;
        /// null until then, when GetCalRecord returns its fixed text.
        /// </summary>
        private string CalRecordData;
        
        /* Constructor for the PelbemexHead class.  Takes the slave address of the head and the request list 
         * to which the object should be attached as arguments. */
        public PelbemexHead(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            /* Calibration record type identification strings */
            id = "HID";

            Table = new LookUp_8to14_Heimann();
            /* Configured later */
            data_valid = false;

            // The initial head_t has null Offset and null Config; the first successful Process
            // call finds Offset differing, so SettingsChanged returns before reading Config and
            // UpdateRequest is raised.
            data = new head_t();
			eeprom = new head_eeprom_t();
			ram = new head_ram_t();

            /* Configure the slave address and request list */
            _SlaveAddress = SlaveAddress;
            // The requests queued here and by the write methods go into this list; the finalizer
            // later removes entries by this slave address.
            _RequestList = RequestList;

            /* Allocate memory for read, write and eeprom buffers */
            _ReadData = new byte[head_memory_size];
            _WriteData = new byte[head_memory_size];
            _EEPROMData = new byte[head_eeprom_memory_size];
            _RAMData = new byte[head_eeprom_memory_size];
            /* Generate repeating read command for head memory and configure command itself */
            InterfaceRequest R1 = new InterfaceRequest();

            // Function 3 is the standard modbus read of holding registers; 40 registers from
            // address 0 fill all 80 bytes of _ReadData, and repeat keeps the request cycling so
            // Process runs after each pass.
            R1.command = 3;                                         //4X commands
            R1.slave = SlaveAddress;                                //Configured previously
            R1.address1 = 0;                                        //Bit wise ADAM address
            // The request holds a reference to _ReadData itself, so the reply lands in the buffer
            // Process decodes, and GetReadDataAddress hands out the same array.
            R1.data1 = this._ReadData;                               //Pointer to storage space
            R1.index1 = 0;                                          //Reply data offset in storage space
            R1.quantity1 = 40;                                      //Registers to read
            R1.onfinish = Process;                                   //Function to run on finish
            R1.repeat = true;                                       //Reload on finish - read back cycle

            /* Configure head attempts in AnalogInterfaceAbstract.Read_All
             * Initialise this to 0 here */
            R1.attempt = 0;                                         //Number of attempts 
            // Repeating reads are added with InsertAtEnd, while the one-shot writes go in through
            // InsertNext.
            this._RequestList.InsertAtEnd(R1);

            /* Generate repeating read command for head eeprom memory and configure command itself */
            InterfaceRequest R2 = new InterfaceRequest();

            R2.command = 3;                                         //4X commands
            R2.slave = SlaveAddress;                                //Configured previously
            // Register 4096 from head_eeprom_address_t; 32 registers fill the 64-byte _EEPROMData
            // that ProcessEEPROM decodes.
            R2.address1 = (ushort)head_eeprom_address_t.aData;                          //Bit wise ADAM address
            R2.data1 = this._EEPROMData;                               //Pointer to storage space
            R2.index1 = 0;                                          //Reply data offset in storage space
            R2.quantity1 = 32;                                      //Registers to read
            R2.onfinish = ProcessEEPROM;                                   //Function to run on finish
            R2.repeat = true;                                       //Reload on finish - read back cycle

            /* Configure head attempts in AnalogInterfaceAbstract.Read_All
             * Initialise this to 0 here */
            R2.attempt = 0;
            this._RequestList.InsertAtEnd(R2);

            /* Generate repeating read command for head ram memory and configure command itself */
            InterfaceRequest R3 = new InterfaceRequest();

            R3.command = 3;                                         //4X commands
            R3.slave = SlaveAddress;                                //Configured previously
            // 32 registers from the RAM start address fill the 64 bytes ProcessRAM decodes.
            R3.address1 = (ushort)head_ram_address_t.aData;                          //Bit wise ADAM address
            R3.data1 = this._RAMData;                               //Pointer to storage space
            R3.index1 = 0;                                          //Reply data offset in storage space
            R3.quantity1 = 32;                                      //Registers to read
            R3.onfinish = ProcessRAM;                                   //Function to run on finish
            R3.repeat = true;                                       //Reload on finish - read back cycle

            /* Configure head attempts in AnalogInterfaceAbstract.Read_All
             * Initialise this to 0 here */
            R3.attempt = 0;                                         //Number of attempts 
            this._RequestList.InsertAtEnd(R3);

        }

        /* Destructor removes commands from request list and frees memory */
        ~PelbemexHead()
        {
            // Requests are looked up by slave address rather than by object, which covers the
            // three repeating reads and any writes queued for this head.
            _RequestList.RemoveSlave(_SlaveAddress);
            _ReadData = null;
            _WriteData = null;
            _EEPROMData = null;
            _RAMData = null;
        }

        /// <summary>
        /// Returns the live buffer the head read fills, not a copy; its bytes change on every read
        /// cycle.
        /// </summary>
        public byte[] GetReadDataAddress()
        {
            return _ReadData;
        }

        /// <summary>
        /// Setting _PostWritePending makes WritePending report true until the next successful head
        /// read clears it in Process.
        /// </summary>
        protected void Refresh()
        {
            /* The the head is refreshed after the post write delay */
            _PostWritePending = true;
        }

        /// <summary>
        /// One line per word, 0x plus four upper-case hex digits such as 0x00AB, each followed by
        /// Environment.NewLine.
        /// </summary>
        protected string GetEEPROMString()
        {
            string s = "";

            if (!eeprom_valid)
            {
                return "EEPROM data isn't valid!";
            }

            for (int i = 0; i < 32; i++)
            {
                s += String.Format("0x{0:X4}", eeprom.data[i]) + Environment.NewLine;
            }

            return s;
        }

        /// <summary>
        /// All 32 words in decimal, each followed by a comma, so the string ends with a comma;
        /// reached through Get("RAMString") or Command("GetRAMString").
        /// </summary>
        protected string GetRAMString()
        {
            string s = "";

            if (!ram_valid)
            {
                return "RAM data isn't valid!";
            }

            for (int i = 0; i < 32; i++)
            {
                s += String.Format("{0:D},", ram.data[i]);
            }

            return s;
        }

        /// <summary>
        /// The denominator combines the two V readings the way Process combines V_OTS and V_OTS2
        /// (first minus kV2 times second), differenced between high and low points. Nothing is
        /// written unless gain lands in [0.5, 2] and offset in [-2, 2]; the status returns as soon
        /// as the writes are queued, so callers poll WritePending and WriteError for the outcome.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow1, float Vlow2,
                                                    float Thigh, float Ehigh, float Vhigh1, float Vhigh2)
        {

            // A NaN from any of the three lookups is taken as outside the table and ends the
            // calibration before gain is computed.
            float Vlow = Table.Crunch(Ta, false);
            float Vlow_c = Table.Crunch(Tlow, false);
            float Vhigh_c = Table.Crunch(Thigh, false);
            // The cast throws InvalidOperationException when data.kV2 has no value, as before the
            // first successful head read.
            float KV2 = (float)data.kV2;

            /* check that Ta, Tlow and Thigh are within facility limits */
            if (Single.IsNaN(Vlow) || Single.IsNaN(Vlow_c) || Single.IsNaN(Vhigh_c))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }
            
            /* calculate new gain */
            float newgain = 0.3f * ((Ehigh * Vhigh_c) - (Elow * Vlow_c)) / (Vhigh1 - Vlow1 - (KV2 * (Vhigh2 - Vlow2)));
            // Worked case: Ehigh=Elow=1, Vhigh_c=3, Vlow_c=1 give 0.3*2=0.6; with Vhigh1=0.5,
            // Vlow1=0.1 and equal V2 readings the denominator is 0.4, so gain is 1.5. A zero
            // denominator gives an infinity, caught by the range checks below, or NaN when the
            // numerator is also zero, caught here.
            if (Single.IsNaN(newgain))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }
            // The limits are inclusive: a gain of exactly 2 or 0.5 passes.
            if (newgain > 2)
            {
                /* gain too high */
                return CalibrationStatus.CalibrationGainHigh;
            }

            if (newgain < 0.5)
            {
                /* gain too low */
                return CalibrationStatus.CalibrationGainLow;
            }

            /* calculate new offset */
            float newoffset = 0.3f * Elow * (Vlow_c - Vlow) / newgain - (Vlow1 - KV2 * Vlow2);
            // Continuing the example with Vlow=0.5, KV2=1 and Vlow2=0.05: 0.3*1*(1-0.5)/1.5 = 0.1,
            // minus (0.1 - 0.05) gives an offset of 0.05, inside [-2, 2].
            if (newoffset > 2)
            {
                /* offset too high */
                return CalibrationStatus.CalibrationOffsetHigh;
            }

            if (newoffset < -2)
            {
                /* offset too low */
                return CalibrationStatus.CalibrationOffsetLow;
            }

            /* Write Gain and Offset */
            WriteCalibration(newgain, newoffset);

            /* Store calibration values */
            CalRecordData = "";
            // The four identifying columns come from the cached EEPROM words 28 to 31 as last
            // read, printed as hex like GetEEPROMString.
            CalRecordData += String.Format("0x{0:X4},", eeprom.data[28]);
            CalRecordData += String.Format("0x{0:X4},", eeprom.data[29]);
            CalRecordData += String.Format("0x{0:X4},", eeprom.data[30]);
            CalRecordData += String.Format("0x{0:X4},", eeprom.data[31]);
            
            /* Get detector type */
            if (data.Case_Style == 0x41 && data.TP_Type == 1)
            {
                /* A15 */
                CalRecordData += "A15,";
            }
            else if (data.Case_Style == 0x41 && data.TP_Type == 2)
            {
                /* A25 */
                CalRecordData += "A25,";
            }
            else if (data.Case_Style == 0x42 && data.TP_Type == 1)
            {
                /* B15 */
                CalRecordData += "B15,";
            }
            else if (data.Case_Style == 0x53 && data.TP_Type == 1)
            {
                //S15
                CalRecordData += "A15-SEB,";
            }
            else
            {
                // The pairs tested above are the same four as in GetDetectorTypes and
                // Get("DetectorType"); any other pair still yields a row, with Error in this
                // column.
                CalRecordData += "Error,";
            }

            /* Get FOV */
            //'21', '301', 'CF', 'CF2'
            if (data.SenFOV == 0)
            {
                /* 21 */
                CalRecordData += "21,";
            }
            else if (data.SenFOV == 1)
            {
                /* 151 */
                CalRecordData += "151,";
            }
            else if (data.SenFOV == 2)
            {
                /* 301 */
                CalRecordData += "301,";
            }
            else if (data.SenFOV == 3)
            {
                /* CF */
                CalRecordData += "CF,";
            }
            else if (data.SenFOV == 4)
            {
                /* CF2 */
                CalRecordData += "CF2,";
            }
            else
            {
                // SenFOV codes 0 to 4 are the values GetFOVs offers; other codes give Error, as
                // for the detector type.
                CalRecordData += "Error,";
            }
            // Temperatures get one decimal, the other inputs and results four, every field
            // followed by a comma, giving the 18 columns of GetCalHeader with a trailing comma.
            CalRecordData += String.Format("{0:F1},", Ta);
            CalRecordData += String.Format("{0:F1},", Tlow);
            CalRecordData += String.Format("{0:F4},", Elow);
            CalRecordData += String.Format("{0:F4},", Vlow1);
            CalRecordData += String.Format("{0:F4},", Vlow2);
            CalRecordData += String.Format("{0:F1},", Thigh);
            CalRecordData += String.Format("{0:F4},", Ehigh);
            CalRecordData += String.Format("{0:F4},", Vhigh1);
            CalRecordData += String.Format("{0:F4},", Vhigh2);
            CalRecordData += String.Format("{0:F4},", newgain);
            CalRecordData += String.Format("{0:F4},", newoffset);
            CalRecordData += String.Format("{0:F4},", data.kV2);

            return CalibrationStatus.CalibrationOK;
        }

        /// <summary>
        /// Falls back to the fixed text when no calibration has succeeded since construction.
        /// </summary>
        protected string GetCalRecord()
        {
            if ((CalRecordData != null) && !String.Equals(CalRecordData, ""))
            {
                return CalRecordData;
            }
            return "Not calibrated";
        }

        /// <summary>
        /// Stores the two floats in _WriteData at the offsets their registers occupy in the read
        /// buffer (Offset at 24, Gain at 36), in BitConverter's machine byte order, the same order
        /// Process decodes with ToSingle, and queues one two-register write for each.
        /// </summary>
        public void WriteCalibration(float Gain, float Offset)
        {
            byte[] gain_buffer = BitConverter.GetBytes(Gain);
            byte[] offset_buffer = BitConverter.GetBytes(Offset);

            _WriteData[36] = gain_buffer[0];
            _WriteData[37] = gain_buffer[1];
            _WriteData[38] = gain_buffer[2];
            _WriteData[39] = gain_buffer[3];

            _WriteData[24] = offset_buffer[0];
            _WriteData[25] = offset_buffer[1];
            _WriteData[26] = offset_buffer[2];
            _WriteData[27] = offset_buffer[3];

            // Function 0x10 writes multiple registers: two registers from aOffset take bytes 24 to
            // 27.
            InterfaceRequest WC = new InterfaceRequest();
            
            WC.slave = _SlaveAddress;
            WC.command = 0x10;
            WC.data2 = _WriteData;              //Points to memory bank
            WC.index2 = 24;                         //Offset in coil bank of first element of data to potentially write.
            WC.address2 = (ushort)head_address_t.aOffset;      //This is the address to write with.
            WC.quantity2 = 2;                   //This is the number of registers to write.
            WC.repeat = false;
            WC.attempt = 0;

            WC.onfinish = ProcessWrite;

            // Counted before the request is queued; ProcessWrite decrements once per request when
            // it succeeds or gives up, so WritePending stays true until every queued write is
            // settled.
            _WritePending++;
            // repeat is false, so the list does not reload this request after it finishes.
            _RequestList.InsertNext(WC);

            /* Write the Gain */
            InterfaceRequest WC2 = new InterfaceRequest();

            WC2.slave = _SlaveAddress;
            WC2.command = 0x10;
            WC2.data2 = _WriteData;             //Points to memory bank
            WC2.index2 = 36;                    //Offset in data bank of first element of data to potentially write.
            WC2.address2 = (ushort)head_address_t.aGain;       //This is the address to write with.
            WC2.quantity2 = 2;                  //This is the number of registers to write.
            WC2.repeat = false;
            WC2.attempt = 0;
            WC2.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(WC2);

        }

        /// <summary>
        /// Writes Case_Style, TP_Type and SenFOV as three consecutive registers from aCase_Style
        /// (bytes 16 to 21), then queues kV2 as its own request; the kv2 argument is sent, not
        /// type.kV2.
        /// </summary>
        protected void WriteDetectorType(PelbemexDetectorType type, ushort fov, float kv2)
        {
            byte[] CS = BitConverter.GetBytes(type.Case_Style);
            byte[] TP = BitConverter.GetBytes(type.TP_Type);
            byte[] FOV = BitConverter.GetBytes(fov);

            _WriteData[16] = CS[0];
            _WriteData[17] = CS[1];

            _WriteData[18] = TP[0];
            _WriteData[19] = TP[1];

            _WriteData[20] = FOV[0];
            _WriteData[21] = FOV[1];

            InterfaceRequest WC = new InterfaceRequest();

            WC.slave = _SlaveAddress;
            WC.command = 0x10;
            WC.data2 = _WriteData;              //Points to memory bank
            WC.index2 = 16;                     //Offset in data bank of first element of data to potentially write.
            WC.address2 = (ushort)head_address_t.aCase_Style;  //This is the address to write with.
            WC.quantity2 = 3;                   //This is the number of registers to write.
            WC.repeat = false;
            WC.attempt = 0;

            WC.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(WC);

            /* Write the kV2 */
            WritekV2(kv2);
        }

        /// <summary>
        /// kV2 occupies two registers at akV2, bytes 48 to 51, the same bytes Process decodes with
        /// ToSingle.
        /// </summary>
        protected void WritekV2(float kv2)
        {
            byte[] kV2 = BitConverter.GetBytes(kv2);

            _WriteData[48] = kV2[0];
            _WriteData[49] = kV2[1];
            _WriteData[50] = kV2[2];
            _WriteData[51] = kV2[3];

            InterfaceRequest WC = new InterfaceRequest();

            WC.slave = _SlaveAddress;
            WC.command = 0x10;
            WC.data2 = _WriteData;              //Points to memory bank
            WC.index2 = (int)head_index_t.ikV2;       //Offset in data bank of first element of data to potentially write.
            WC.address2 = (ushort)head_address_t.akV2;        //This is the address to write with.
            WC.quantity2 = 2;                   //This is the number of registers to write.
            WC.repeat = false;
            WC.attempt = 0;

            WC.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(WC);

        }

        /// <summary>
        /// Sends all eight configuration bytes (40 to 47, four registers at aConfig), each masked
        /// to its low four bits; seven come from a fresh PelbemexDetectorConfig's defaults rather
        /// than the current data.Config, and only byte 46 comes from gain. A gain Value of 0x13
        /// would be sent as 3.
        /// </summary>
        protected void WriteDetectorInternalGain(PelbemexDetectorInternalGain gain)
        {
			PelbemexDetectorConfig config = new PelbemexDetectorConfig();

            _WriteData[40] = (byte)(config.Filter_Coefficient_IIR & 0x0F);
            _WriteData[41] = (byte)(config.Ambient_Sensor_Type & 0x0F);
            _WriteData[42] = (byte)(config.PWM_Data & 0x0F);
            _WriteData[43] = (byte)(config.IR_Sensor_Count & 0x0F);
            _WriteData[44] = (byte)(config.Sign & 0x0F);
            _WriteData[45] = (byte)(config.Filter_Coefficient_FIR & 0x0F);
            _WriteData[46] = (byte)(gain.Value & 0x0F);
            _WriteData[47] = (byte)(config.Calibration & 0x0F);

            InterfaceRequest WC = new InterfaceRequest();

            WC.slave = _SlaveAddress;
            WC.command = 0x10;
            WC.data2 = _WriteData;              //Points to memory bank
            WC.index2 = (int)head_index_t.iConfig;       //Offset in data bank of first element of data to potentially write.
            WC.address2 = (ushort)head_address_t.aConfig;     //This is the address to write with.
            WC.quantity2 = 4;                   //This is the number of registers to write.
            WC.repeat = false;
            WC.attempt = 0;

            WC.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(WC);


        }

        /// <summary>
        /// Uses function 0x06, the single-register write, for the one Power register at aPower
        /// (bytes 22 and 23); like the other writes it is counted in _WritePending and completes
        /// through ProcessWrite.
        /// </summary>
        private void SetPower(ushort power)
        {
            byte[] buffer = BitConverter.GetBytes(power);

            _WriteData[22] = buffer[0];
            _WriteData[23] = buffer[1];

            InterfaceRequest WC = new InterfaceRequest();

            WC.slave = _SlaveAddress;
            WC.command = 0x06;
            WC.data2 = _WriteData;              //Points to memory bank
            WC.index2 = (int)head_index_t.iPower;    //Offset in data bank of first element of data to potentially write.
            WC.address2 = (ushort)head_address_t.aPower;      //This is the address to write with.
            WC.quantity2 = 1;                   //This is the number of registers to write.
            WC.repeat = false;
            WC.attempt = 0;

            WC.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(WC);
        }

        /// <summary>
        /// Column names for the rows GetCalRecord returns, in the order Calibrate appends them.
        /// </summary>
        protected string GetCalHeader()
        {
            return "id1,id2,id3,id4," + "Detector Type,FOV,SensorTemp,TLow,ELow,V1Low,V2Low,THigh,EHigh,V1High,V2High,Gain,Offset,kV2";
        }

        /// <summary>
        /// True while any queued write is unsettled, or after a write or Refresh until the next
        /// successful head read, so a caller waiting on this sees values read back after the write.
        /// </summary>
        protected bool WritePending()
        {
            if (_WritePending > 0 || _PostWritePending == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Read-and-clear: reports a write that failed five times once, then returns false until
        /// another write fails.
        /// </summary>
        protected bool WriteError()
        {
            if (_WriteError)
            {
                _WriteError = false;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Names are matched with exact, case-sensitive comparison; nullable members are boxed, so
        /// a missing value comes back as null rather than a boxed default.
        /// </summary>
        public override object Get(string Name)
        {
            /* Raw Data */
            if (Name.Equals("V_OTS"))
                return data.V_OTS;
            if (Name.Equals("V_OTS2"))
                return data.V_OTS2;
            if (Name.Equals("SensorTemp"))
                return data.SensorTemp;
            if (Name.Equals("To1"))
                return data.To1;
            if (Name.Equals("To2"))
                return data.To2;
            /* Raw Data + Processed Values */
            if (Name.Equals("FilteredTemp"))
                return data.FilteredTemp;
            /* Constants */
            if (Name.Equals("RangeMin"))
                return RangeMin;
            if (Name.Equals("RangeMax"))
                return RangeMax;
            /* Configuration Values */
            if (Name.Equals("Case_Style"))
                return data.Case_Style;
            if (Name.Equals("TP_Type"))
                return data.TP_Type;
            // Encodes the pair as the position of the matching entry in GetDetectorTypes (0 for
            // A15 through 3 for A15-SEB), or -1 when none matches, including the zeros held before
            // the first read and after ten failed reads.
            if (Name.Equals("DetectorType"))
            {
                if (data.Case_Style == 0x41 && data.TP_Type == 1)
                {
                    return (Int16)0;
                }
                if (data.Case_Style == 0x41 && data.TP_Type == 2)
                {
                    return (Int16)1;
                }
                if (data.Case_Style == 0x42 && data.TP_Type == 1)
                {
                    return (Int16)2;
                }
                if (data.Case_Style == 0x53 && data.TP_Type == 1)
                {
                    /* added this new detector */
                    return (Int16)3;
                }
                return (Int16)(-1);
            }
            if (Name.Equals("SenFOV"))
                return data.SenFOV;
            if (Name.Equals("Power"))
                return data.Power;
            if (Name.Equals("Offset"))
                return data.Offset;
            if (Name.Equals("Gain"))
                return data.Gain;
            if (Name.Equals("kV2"))
                return data.kV2;
            /* Configuration dependent values */
            if (Name.Equals("InternalGain"))
            {
                // Config is null before the first successful read and after ten failed ones; this
                // name throws then instead of returning null.
                if (data.Config == null)
                {
                    throw new NullReferenceException("Name");
                }
                return data.Config.Gain;
            }

            if (Name.Equals("UpdateRequest"))
            {
                // The flag is cleared on read, so a given change is reported to only one caller.
                bool Current = UpdateRequest;
                UpdateRequest = false;
                return Current;
            }
            if (Name.Equals("RAMString"))
            {
                return GetRAMString();
            }
            // Thrown for any name not matched above.
            throw new ArgumentException("Parameter does not exist", "Name");
        }

        /// <summary>
        /// Option lists are rebuilt as new arrays on each call and write commands return null; the
        /// argument casts unbox, so each args entry must hold exactly the type cast to, and a boxed
        /// int passed where a ushort is expected throws InvalidCastException.
        /// </summary>
        public override object Command(string command, params object[] args)
        {
            if (String.Equals(command, "GetInternalGains"))
            {
                // Values 0 to 6 fit within the four bits WriteDetectorInternalGain keeps.
                PelbemexDetectorInternalGain[] Internal_Gains = new PelbemexDetectorInternalGain[7] { 
                    
                    new PelbemexDetectorInternalGain("0 (Gain 1)", 0x00),
                    new PelbemexDetectorInternalGain("1 (Gain 3)", 0x01),
                    new PelbemexDetectorInternalGain("2 (Gain 6)", 0x02),
                    new PelbemexDetectorInternalGain("3 (Gain 12.5)", 0x03),
                    new PelbemexDetectorInternalGain("4 (Gain 25)", 0x04),
                    new PelbemexDetectorInternalGain("5 (Gain 50)", 0x05),
                    new PelbemexDetectorInternalGain("6 (Gain 100)", 0x06)
                };

                return Internal_Gains;
            }
            else if (String.Equals(command, "GetDetectorTypes"))
            {
                // Pairs and order match Get("DetectorType") and Calibrate; WriteDetectorType takes
                // kV2 as a separate argument rather than from this struct.
                PelbemexDetectorType[] Detector_Types = new PelbemexDetectorType[4]{

                    new PelbemexDetectorType("A15", 0x41, 1, 1.5f),
                    new PelbemexDetectorType("A25", 0x41, 2, 4.5f),
                    new PelbemexDetectorType("B15", 0x42, 1, 1.8f),
                    new PelbemexDetectorType("A15-SEB", 0x53, 1, 1.15f)
               
                };

                return Detector_Types;
            }
            else if (String.Equals(command, "GetFOVs"))
            {
                /* arg = detector name string */
                if (args == null)
                {
                    // args[0] must be a detector name string, compared exactly against the names
                    // in GetDetectorTypes.
                    throw new ArgumentException("No detector selected");
                }

                // A15 and A15-SEB share one list; the codes are the SenFOV values Calibrate
                // prints, and code 1 is offered only for A25.
                if (String.Equals((string)args[0], "A15") || String.Equals((string)args[0], "A15-SEB"))
                {
                    PelbemexFieldOfView[] FOVs = new PelbemexFieldOfView[4]{

                        new PelbemexFieldOfView("21 (2:1)", 0),
                        new PelbemexFieldOfView("301 (30:1)", 2),
                        new PelbemexFieldOfView("CF (5mm @100mm)", 3),
                        new PelbemexFieldOfView("CF2 (3.5mm @ 50mm)", 4)

                    };

                    return FOVs;
                }
                else if (String.Equals((string)args[0], "A25"))
                {
                    PelbemexFieldOfView[] FOVs = new PelbemexFieldOfView[1]{

                        new PelbemexFieldOfView("151 (15:1)", 1)

                    };

                    return FOVs;
                }
                else if (String.Equals((string)args[0], "B15"))
                {
                    PelbemexFieldOfView[] FOVs = new PelbemexFieldOfView[3]{

                        new PelbemexFieldOfView("301 (30:1)", 2),
                        new PelbemexFieldOfView("CF (5mm @100mm)", 3),
                        new PelbemexFieldOfView("CF2 (3.5mm @ 50mm)", 4)

                    };
                    return FOVs;
                }
                else 
                {
                    /* Invalid type */
                    throw new ArgumentException("Invalid detector type");
                }

            }
            else if (String.Equals(command, "WriteDetectorType"))
            {
                // Expects a PelbemexDetectorType, a ushort FOV code and a float kV2.
                WriteDetectorType((PelbemexDetectorType)args[0], (ushort)args[1], (float)args[2]);
            }
            else if (String.Equals(command, "WritekV2"))
            {
                WritekV2((float)args[0]);
            }
            else if (String.Equals(command, "WriteDetectorInternalGain"))
            {
                WriteDetectorInternalGain((PelbemexDetectorInternalGain)args[0]);
            }
            else if (String.Equals(command, "SetPower"))
            {
                SetPower((ushort)args[0]);
            }
            else if (String.Equals(command, "Calibrate"))
            {
                // Nine floats in Calibrate's parameter order; the returned CalibrationStatus comes
                // back before the queued writes have run.
                return Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3], (float)args[4], (float)args[5], (float)args[6], (float)args[7], (float)args[8]);
            }
            else if (String.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
            }
            else if (String.Equals(command, "GetCalHeader"))
            {
                return GetCalHeader();
            }
            else if (String.Equals(command, "GetCalRecord"))
            {
                return GetCalRecord();
            }
            else if (String.Equals(command, "WriteError"))
            {
                return WriteError();
            }
            else if (String.Equals(command, "WritePending"))
            {
                return WritePending();
            }
            else if (String.Equals(command, "GetEEPROMString"))
            {
                return GetEEPROMString();
            }
            else if (String.Equals(command, "GetRAMString"))
            {
                return GetRAMString();
            }
            else
            {
                throw new ArgumentException("Invalid command", command);
            }

            // Reached only by the write commands, which have no result of their own.
            return null;
        }
        /// <summary>
        /// Runs after each attempt of a queued write; a fail count from 1 to 4 returns without
        /// touching the counters, and at 5 or more the write counts as settled with _WriteError
        /// set.
        /// </summary>
        protected uint ProcessWrite(uint arg)
        {
            /* Check Fail Count */
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                // Either outcome sets _PostWritePending so WritePending stays true until the next
                // successful head read.
                _PostWritePending = true;
                return 0;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _PostWritePending = true;
                return 1;
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Decodes a successful read into a new head_t and swaps it in whole, so readers of data
        /// see either the old or the new instance; a fail count from 1 to 9 keeps the last values,
        /// and 10 or more clears them and marks the data invalid.
        /// </summary>
        protected override uint Process(uint arg)
        {
            /* Check Fail Count */
            if (_RequestList.FailCount() == 0)
            {

                /* Use a temporary instance */
                head_t Data = new head_t();

                /* Seven 2 byte reads starting at address 0x0 and maps each pair of registers to be interpreted 
                 * as floats.
                 */
                Data.V_OTS = BitConverter.ToSingle(_ReadData, 0);
                Data.V_OTS2 = BitConverter.ToSingle(_ReadData, 4);
                // SensorTemp is a signed 32-bit value in tenths, so raw 253 becomes 25.3; To1 and
                // To2 are signed 16-bit tenths.
                Data.SensorTemp = (float)BitConverter.ToInt32(_ReadData, 8) / 10.0f;
                Data.To1 = (float)BitConverter.ToInt16(_ReadData, 12) / 10.0f;
                Data.To2 = (float)BitConverter.ToInt16(_ReadData, 14) / 10.0f;

                /* Interpret as 4 bytes, two values to a 16 bit register. */
                /* Read Case Style */
                Data.Case_Style = BitConverter.ToUInt16(_ReadData, 16);
                Data.TP_Type = BitConverter.ToUInt16(_ReadData, 18);
                Data.SenFOV = BitConverter.ToUInt16(_ReadData, 20);
                Data.Power = BitConverter.ToUInt16(_ReadData, 22);

                /* Decode the floats offset, gain and kV2 */
                /* Interpret as float. */
                Data.Offset = BitConverter.ToSingle(_ReadData, 24);
                Data.Gain = BitConverter.ToSingle(_ReadData, 36);
				// A fresh head_t always has null Config, so defaults are allocated here and then
				// overwritten field by field.
				if (Data.Config == null)
				{
					Data.Config = new PelbemexDetectorConfig();
				}
				// Each configuration field is one byte of the four config registers, read without
				// masking.
				Data.Config.Filter_Coefficient_IIR = _ReadData[40];
                Data.Config.Ambient_Sensor_Type = _ReadData[41];
                Data.Config.PWM_Data = _ReadData[42];
                Data.Config.IR_Sensor_Count = _ReadData[43];
                Data.Config.Sign = _ReadData[44];
                Data.Config.Filter_Coefficient_FIR = _ReadData[45];
                Data.Config.Gain = _ReadData[46];
                Data.Config.Calibration = _ReadData[47];
                Data.kV2 = BitConverter.ToSingle(_ReadData, 48);

                /* Calculate Processed Temp */
                float VS = Table.Crunch((float)Data.SensorTemp, false);
                // To1 and To2 do not enter the processed temperature.
                float ct_top = (float)Data.Gain * ((float)Data.V_OTS - ((float)Data.kV2 * (float)Data.V_OTS2) + (float)Data.Offset);
                // Worked case: Gain 1, V_OTS 0.5, kV2 1.5, V_OTS2 0.2, Offset 0.1 give ct_top =
                // 0.5 - 0.3 + 0.1 = 0.3, so ct is 0.3/0.3/0.995, about 1.005, plus VS before the
                // second Crunch call.
                float ct = (ct_top / 0.3f) / (0.995f) + VS;

                Data.FilteredTemp = (float)Table.Crunch(ct, true);

                // Compared against the previous cache before it is replaced; only configuration
                // changes raise UpdateRequest.
                if (this.data.SettingsChanged(Data) == true) this.UpdateRequest = true;
                this.data = Data;
                data_valid = true;
                // A successful read ends the post-write wait started by ProcessWrite or Refresh.
                _PostWritePending = false;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // Cleared in place on the current instance rather than swapped for a new one.
                data.V_OTS = null;
                data.V_OTS2 = null;
                data.SensorTemp = null;
                data.To1 = null;
                data.To2 = null;
                data.FilteredTemp = null;
                data.Case_Style = 0;
                data.TP_Type = 0;
                data.SenFOV = 0;
                data.Power = 0;
                data.Offset = null;
                data.Gain = null;
                data.Config = null;
                data_valid = false;
            }
            return 0;
        }

        /// <summary>
        /// Same thresholds as Process: the 32 words are decoded into a new instance, compared word
        /// by word to raise UpdateRequest, and then swapped in.
        /// </summary>
        protected uint ProcessEEPROM(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                /* Use a temporary instance */
                head_eeprom_t temp = new head_eeprom_t();

                for (int i = 0; i < 32; ++i )
                {
                    temp.data[i] = BitConverter.ToUInt16(_EEPROMData, i * 2);
                }

                if (this.eeprom.EEPROMChanged(temp) == true) this.UpdateRequest = true;
                this.eeprom = temp;
				eeprom_valid = true;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // After ten or more failures the words are zeroed in place and eeprom_valid
                // cleared, so GetEEPROMString reports the data as not valid.
                for (int i = 0; i < 32; ++i)
                {
                    eeprom.data[i] = 0;
                }
				eeprom_valid = false;
            }
            return 0;
        }

        /// <summary>
        /// Unlike ProcessEEPROM, writes straight into the existing ram.data and never sets
        /// UpdateRequest.
        /// </summary>
        protected uint ProcessRAM(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {

                for (int i = 0; i < 32; ++i)
                {
                    ram.data[i] = BitConverter.ToUInt16(_RAMData, i * 2);
                }

                ram_valid = true;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                for (int i = 0; i < 32; ++i)
                {
                    ram.data[i] = 0;
                }
                ram_valid = false;
            }
            return 0;
        }
	}

}
