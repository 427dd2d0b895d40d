/*
 * Names the rows of the parameter and live-data tables by index, so an enum cast to int picks a
 * row. Inserting, removing or reordering members shifts every later index, and the Reserved
 * entries keep the rows beyond them aligned. RadioCalibrate lists R4Minimum before R4Maximum,
 * unlike R1 to R3, and because the values are indices that order has to stay.
 */
namespace Norremex.Meditate.MA1.Struct
{
    /// <summary>
    /// Each enum lists its Informations table's rows in order: the member's value is the row index.
    /// </summary>
    public enum GimbalParam
    {
        PanGainPercent,
        PanMotorAngleOffset,
        TiltGainPercent,
        TiltMotorAngleOffset,
        RollGainPercent,
        RollMotorAngleOffset,
        PanControlType,
        TiltControlType,
        RollControlType,
        PanMaxControlSpeed,
        TiltMaxControlSpeed,
        RollMaxControlSpeed,
        PanFollowSpeed,
        TiltFollowSpeed,
        TiltEndPointUp,
        TiltEndPointDown,
        RollCameraIs,
        PanChannel,
        PanDir,
        TiltChannel,
        TiltDir,
        RollChannel,
        RollDir,
        ZoomChannel,
        ZoomDir,
        FocusChannel,
        FocusDir,
        ModeChannel,
        ModeDir,
        ShutterChannel,
        ShutterDir,
        StatusChannel,
        StatusDir,
        Reserved
    }

    public enum OSDParam
    {
        OSDEnable,
        MonitorType,
        Unit,
        HorizontalOffset,
        VerticalOffset,
        FailSafeMode,
        ReceiverType,
        VideoType,
        Receiver,
        Reserved11,
        Reserved12,
        Reserved13,
        Reserved14,
        Reserved15,
        Reserved16,
        Reserved17,
        Reserved18,
        Reserved19
    }

    public enum Radio
    {
        /// <summary>
        /// None takes index 0, so R1 to R8 fall on indices 1 to 8.
        /// </summary>
        None,
        R1,
        R2,
        R3,
        R4,
        R5,
        R6,
        R7,
        R8,
        Min,
        ErrorCode,
        IsMotorPowerOn,
        InAutoTune,
        InGyroCalibration,
        InMagCalibration,
        FollowSpeed
    }

    public enum RadioCalibrate
    {
        R1Maximum,
        R1Minimum,
        R2Maximum,
        R2Minimum,
        R3Maximum,
        R3Minimum,
        R4Minimum,
        R4Maximum
    }

    public enum FlightInfo
    {
        Roll,
        IsArmed,
        FlightMode,
        Pitch,
        ScaleYaw1,
        ScaleYaw2,
        Velocity,
        VelocityPitch,
        Latitude,
        Longitude
    }
}
