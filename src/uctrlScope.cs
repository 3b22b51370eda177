/*
 * Defines the named integer codes used by the scope control for ports, antennas, pulse types,
 * trigger and signal sources, measurement modes and the columns of its three settings tables.
 * Every member has an explicit value, so casting an int to one of these types depends on those
 * numbers and not on the order of the members.
 */
using System;

namespace uctrlScope
{
    #region Enum: ATTENUATION SETTINGS

    /// <summary>
    /// Both values are nonzero, so default(eAutoAtt), which is 0, matches neither member.
    /// </summary>
    public enum eAutoAtt
    {
        AutoAtt_On = 32,
        AutoAtt_Off = 33
    }
    #endregion

    #region Enum: ports
    /// <summary>
    /// The four numbered ports are zero-based, and Chamber and Combiner follow at 4 and 5.
    /// </summary>
    public enum ePorts
    {
        Port1 = 0,
        Port2 = 1,
        Port3 = 2,
        Port4 = 3,
        Chamber = 4,
        Combiner = 5,
    }
    #endregion

    #region Enum: ANTENNA OUTPUTS
    public enum eAntenna
	{
		Bottom = 0,
		Top = 1
	}
    #endregion

    #region Enum: PULSE MEASUREMENTS
    /// <summary>
    /// Values 0 to 35 match rtcaScope.pulseNames index for index, so a cast value can index that
    /// table. PulseData.clean folds 26, 27 and 28 onto 25.
    /// </summary>
    public enum ePulseMeasurement
	{
		F1			=  0,
		C1			=  1,
		A1			=  2,
		C2			=  3,
		A2			=  4,
		C4			=  5,
		A4			=  6,
		B1			=  7,
		D1			=  8,
		B2			=  9,
		D2			= 10,
		B4			= 11,
		D4			= 12,
		F2			= 13,
		P1MS_1090	= 14,
		P2MS_1090	= 15,
		P3MS_1090	= 16,
		P4MS_1090	= 17,
		S1MC_1030	= 18,
		P1MC_1030	= 19,
		P2MC_1030	= 20,
		P3MC_1030	= 21,
		P4MC_1030	= 22,
		P1MS_1030	= 23,
		P2MS_1030	= 24,
		P6MS_1030_Rise  = 25,
		P6MS_1030_Fall  = 26,
		P6MS_1030		= 27,
		P6_SPR			= 28,
		ATCRBS_SPI		= 29,
		DF_FRAMEDATA	= 30,
		DME_X_P1		= 31,
		DME_X_P2		= 32,
		DME_Y_P1		= 33,
		DME_Y_P2		= 34,
        ATCRBS_X        = 35,
    }
    #endregion

    #region Enum: Hide control - channel
    public enum eHideChannels
	{
		Ch1 = 0,
		Ch2 = 1
	}
    #endregion

    #region Enums: Scope Data Set Tables
    /// <summary>
    /// Each table has its own column enum below. The same column name can have a different index in
    /// each.
    /// </summary>
    public enum eScopeDataSetTables
    {
        Display = 0,
        Enable = 1,
        Visible = 2
    }
    #endregion

    #region Enum: scope display table cols
    /// <summary>
    /// Example of the differing numbers: ATESource is 16 here but 13 in the enable and visible
    /// enums, so index each table with its own enum.
    /// </summary>
    public enum eScopeDisplayTableCols
    {
        InstMode = 0,
        HScale = 1,
        Ch1 = 2,
        Ch2 = 3,
        Antenna = 4,
        Trigger = 5,
        TriggerMode = 6,
        Edge = 7,
        Ch1Source = 8,
        Ch2Source = 9,
        TriggerSource = 10,
        Measurement = 11,
        TriggerLevel = 12,
        ClearCh1 = 13,
        ClearCh2 = 14,
        SignalTest = 15,
        ATESource = 16,
        PortSource = 17,
        WS = 18,
        SyncMode = 19,
        PulseChar = 20,
        MinWS = 21,
        MaxWS = 22,
        SPR = 23,
        Preset = 24,
        AA = 25,
        Quadrant = 26,
        MinSPR = 27,
        MaxSPR = 28,
        SPRName = 29,
        AAName = 30
       
    }
    #endregion

    #region Enum: scope enable table cols
    public enum eScopeEnableTableCols
    {
        InstMode = 0,
        HScale = 1,
        Ch1 = 2,
        Ch2 = 3,
        Antenna = 4,
        Trigger = 5,
        TriggerMode = 6,
        Edge = 7,
        Ch1Source = 8,
        Ch2Source = 9,
        TriggerSource = 10,
        Measurement = 11,
        TriggerLevel = 12,
        ATESource = 13,
        PulseChar = 14,
        WS = 15,
        SPR = 16,
        AA = 17,
        Quadrant = 18
    }
    #endregion

    #region Enum: scope visiblee table cols
    /// <summary>
    /// SignalTest at 17 moves AA and Quadrant one place past their enable-table values; PortSource
    /// at 20 has no enable column.
    /// </summary>
    public enum eScopeVisibleTableCols
    {
        InstMode = 0,
        HScale = 1,
        Ch1 = 2,
        Ch2 = 3,
        Antenna = 4,
        Trigger = 5,
        TriggerMode = 6,
        Edge = 7,
        Ch1Source = 8,
        Ch2Source = 9,
        TriggerSource = 10,
        Measurement = 11,
        TriggerLevel = 12,
        ATESource = 13,
        PulseChar = 14,
        WS = 15,
        SPR = 16,
        SignalTest = 17,
        AA = 18,
        Quadrant = 19,
        PortSource = 20

    }
    #endregion

    #region Enum: Its Mode
    /// <summary>
    /// The order differs from eMeasurementMode, where phase is 2 rather than 1, so the two enums
    /// cannot be cast into each other.
    /// </summary>
    public enum eItsMode
    {
        pulse = 0,
        phase = 1,
        frequency = 2,
        none = 3
    }
    #endregion

    #region var: Measurement Mode
    public enum eMeasurementMode
    {
        pulse = 0,
        freq1030 = 1,
        phase1030 = 2
    }
    #endregion

    #region Enum: Sources Channels
    public enum eSourcesChannel 
    {
        LogVideoTop = 0,
        LogVideoBottom = 1,
        ITop1090 = 2,
        ITop1030 = 3,
        QTop1090 = 4,
        QTop1030 = 5,
        IBottom1090 = 6,
        IBottom1030 = 7,
        QBottom1090 = 8,
        QBottom1030 = 9,
        Freq1030Top = 10,
        Freq1030Bottom = 11,
        Freq1090Top = 12,
        Freq1090Bottom = 13,
        ModGenA = 14,
        ModGenB = 15,
        ModGenC = 16,
        ModGenD = 17,
        ModGenE = 18,
        ModGenF = 19,
    }
    #endregion Sources Channels

    // eTriggerSources
    #region Enum: Trigger Sources (eTriggerSources)
    public enum eTriggerSources
    {
        LogVideo = 0,
        ATE_ModeS = 1,
        ATE_ModeA = 2,
        ATE_ModeC = 3,
        TXModulation = 4,
        ATE_ModeS_NoFilter = 5,
        XPDR_Slot = 6
    }
    #endregion Enum: Trigger Sources (eTriggerSources)

    #region Enums: Measurement Type (eMeasurementType)
    /// <summary>
    /// Uses the same numbering as eMeasurementMode: pulse 0, frequency 1, phase 2.
    /// </summary>
    public enum eMeasurementType
    {
        PulseCharacteristic = 0,
        Frequency = 1,
        Phase = 2
    }
    #endregion Enum: Measurement Type (eMeasurementType)
}
