using System;
using System.Windows.Forms;

namespace PelbeDex
{
    /// <summary>
    /// Base of every panel and page that MainWindow or a sensor panel shows: the owner refreshes
    /// it with UpdateData and asks what it is with IsType.
    /// </summary>
    public abstract class UpdateableUserControl : UserControl
    {
        public abstract bool IsType(string type);

        public abstract void UpdateData();
    }

    public delegate void ChangePageDelegate(PageListItem page);

    public delegate void AddSensorDelegate(RalsaRo.ConnectedDevice device, RalsaRo.ConnectedPort[] connected_port_list);

    public delegate void SearchClick(object sender, EventArgs e);

    /// <summary>
    /// The pages a sensor panel can show (0 and up) and the moves between them (negative). Pages
    /// at or below -1001 are locked moves: their owner adds 1000 to them.
    /// </summary>
    public enum PageListItem
    {
        P_FinishPrevious = -1001,
        P_PyroBus = P_FinishPrevious,
        P_RandomOffset = P_FinishPrevious,
        P_SkipToNext = -4,
        P_BackThree = -3,
        P_BackTwo = -2,
        P_Previous = -1,
        P_Temperature = 0,
        P_TempDetailed,
        P_Graph,
        P_Settings,
        P_Unlock,
        P_Password,
        P_DataLogging,
        P_Emissivity,
        P_Processing,
        P_ModbusAddress,
        P_Calibration,
        P_CalibrationSettings,
        P_CalibrationSequence,
        P_SerialNo_FOV,
        P_4to20mA,
        P_DCC,
        P_DAC2,
        P_Head,
        P_PCBSerialNo,
        P_SpecialRange,
        P_FilterThreshold,
        P_SaveSettings,
        P_ResistanceCalibration,
        P_RelayTest,
        P_InputSettings,
        P_OutputSettings,
        P_OutputType,
        P_OutputTemperature,
        P_PolarityOnError,
        P_Averaging,
        P_PeakHold,
        P_Correction
    }
}
