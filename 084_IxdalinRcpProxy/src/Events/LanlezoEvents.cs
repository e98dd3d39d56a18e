using System;
using System.Linq;
using Ixdalin.RcpProxy.VsgDataStructures;
using System.ComponentModel;

//! @namespace Data models related to LANLEZO event

namespace Ixdalin.RcpProxy.Events
{
    // EventType: "State" or "Peak"
    public enum EventType
    {
        /// <summary>
        /// Peak events mark a single occurrence, while State events stay On or Off until they
        /// change again.
        /// </summary>
        State = 0,
        Peak
    }

    public enum EventMatch
    {
        /// <summary>
        /// Any matches when one item condition holds and All only when every one holds, as used by
        /// ISimpleItem.MatchCondition.
        /// </summary>
        Any = 0,
        All,
    }

    // Origin of an event mapping file
    public enum MappingFileType
    {
        /// <summary>
        /// These numbers may be stored with mapping files, so existing members must keep their
        /// values.
        /// </summary>
        Unknown = 0,
        Default = 1,
        Manufaturer = 2,
        Model = 3,
        Custom = 4
    }

    // Internal events come with camera request
    internal enum PeakEventType
    {
        /// <summary>
        /// These values are kept apart from the LanlezoEventId numbering, so the two ranges must not
        /// be mixed.
        /// </summary>
        Unknown = 0,
        //! Generic event generated for system Peak processing 
        //Available events are listed in @ref VsgSystemEvent
        Generic = 1,

        // System events are mapped in the  RCP proxy
        System = 2,

        //! generated when a configuration change such as address change
        Config = 3
    }

    //! current state of event
    public enum EventState
    {
        /// <summary>
        /// Off and On are 0 and 1, the same as a boolean flag byte, so the state can be cast
        /// straight from the value read.
        /// </summary>
        Off = 0,
        On = 1
    }

    // Types of Ixdalin VSG Event Definitions
    public enum LanlezoEventId
    {
        //! Motion Detection event under VideoSource
        [Description("Motion Detection"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        MotionDetected = 0,

        //! emitted from VIPROC when SceneChangeDetect is true
        [Description("Global Change"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        GlobalSceneChange = 1,

        //! emitted from VIPROC when ImageTooBright is true
        [Description("Video Signal Too Bright"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        TooBright = 2,

        //! emitted from VIPROC when ImageTooDark is true
        [Description("Video Signal Too Dark"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        TooDark = 3,

        //! emitted from VIPROC when ImageTooBlurry is true
        [Description("Video Signal Too Blurry"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        TooBlurry = 4,

        //! emitted from VIPROC when SignalLoss is true
        [Description("Video Loss"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        SignalLoss = 5,

        //! emitted from VIPROC when ReferenceImageTaskFailed is true
        [Description("Reference Image Check"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        ReferenceCheckFailed = 6,

        //! emitted from VIPROC when FlameDetection is true
        [Description("Fire Detection"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        FlameDetected = 7,

        //! emitted from VIPROC when SmokeDetection is true
        [Description("Smoke Detection"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        SmokeDetected = 8,

        //! emitted from VIPROC when IVA1 is active.
        // Please note, total of 16 IVAs can be supported
        [Description("Video Analysis 01"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA1 = 9,

        /// <summary>
        /// The sixteen analytics slots IVA1 to IVA16 take the consecutive values 9 to 24, so slot n
        /// is 8 + n.
        /// </summary>
        [Description("Video Analysis 02"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA2 = 10,

        [Description("Video Analysis 03"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA3 = 11,

        [Description("Video Analysis 04"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA4 = 12,

        [Description("Video Analysis 05"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA5 = 13,

        [Description("Video Analysis 06"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA6 = 14,

        [Description("Video Analysis 07"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA7 = 15,

        [Description("Video Analysis 08"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA8 = 16,

        [Description("Video Analysis 09"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA9 = 17,

        [Description("Video Analysis 10"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA10 = 18,

        [Description("Video Analysis 11"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA11 = 19,

        [Description("Video Analysis 12"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA12 = 20,

        [Description("Video Analysis 13"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA13 = 21,

        [Description("Video Analysis 14"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA14 = 22,

        [Description("Video Analysis 15"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA15 = 23,

        [Description("Video Analysis 16"),
        EventType(EventType.State),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        IVA16 = 24,

        //! Frequency of sound detected
        [Description("Frequency 0 220"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq0_220 = 25,

        /// <summary>
        /// The audio bands overlap, each starting at the lower bound of the band two places before,
        /// for example 220 to 500 starts where 0 to 220 ends.
        /// </summary>
        [Description("Frequency 110 360"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq110_360 = 26,

        /// <summary>
        /// The frequency bands from Freq0_220 to FreqEntire take 25 to 38 in ascending order, and
        /// the values cannot be moved without changing the mapping.
        /// </summary>
        [Description("Frequency 220 500"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq220_500 = 27,

        [Description("Frequency 360 690"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq360_690 = 28,

        [Description("Frequency 500 890"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq500_890 = 29,

        [Description("Frequency 690 1110"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq690_1110 = 30,

        [Description("Frequency 890 1375"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq890_1375 = 31,

        [Description("Frequency 1110 1690"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq1110_1690 = 32,

        [Description("Frequency 1375 2030"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq1375_2030 = 33,

        [Description("Frequency 1690 2420"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq1690_2420 = 34,

        [Description("Frequency 2030 2875"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq2030_2875 = 35,

        [Description("Frequency 2420 3400"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq2420_3400 = 36,

        [Description("Frequency 2875 4000"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(false)]
        Freq2875_4000 = 37,

        /// <summary>
        /// Unlike the single bands above it, the full range band may be edited.
        /// </summary>
        [Description("Frequency Entire"),
        EventType(EventType.State),
        DeviceType(DeviceType.Audio),
        VariableName("$AUDIOSOURCETOKEN"),
        AllowEdit(true)]
        FreqEntire = 38,

        //! State from VSG Input Pin: 1..12
        [Description("Input State"),
        EventType(EventType.State),
        DeviceType(DeviceType.Input),
        VariableName("$INPUTSOURCETOKEN"),
        AllowEdit(true)]
        InputState = 39,

        //! State from VSG Relay Pin: 1..4
        [Description("Relay State"),
        EventType(EventType.State),
        DeviceType(DeviceType.Relay),
        VariableName("$RELAYSOURCETOKEN"),
        AllowEdit(true)]
        RelayState = 40,

        //! Occurrences of Data-channel events from VSG
        [Description("Generic Event 1"),
        EventType(EventType.Peak),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        GenericEvent1 = 41,

        /// <summary>
        /// The generic events are the only Peak entries in LanlezoEventId and take 41 to 43, one after
        /// the relay state.
        /// </summary>
        [Description("Generic Event 2"),
        EventType(EventType.Peak),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        GenericEvent2 = 42,

        [Description("Generic Event 3"),
        EventType(EventType.Peak),
        DeviceType(DeviceType.Video),
        VariableName("$VIDEOSOURCETOKEN"),
        AllowEdit(true)]
        GenericEvent3 = 43
    }

    // Parameters for VSG System Events, for instance:
    // TimeOutOfSync
    public enum VsgSystemEvent
    {
        /// <summary>
        /// These attributes are shared with LanlezoEventId, so any code reading them handles both
        /// enums alike.
        /// </summary>
        [Description("Unknown"),
         EventType(EventType.Peak),
        DeviceType(DeviceType.Video)]
        Unknown = 0,

        /// <summary>
        /// TimeOutOfSync takes the value 1 implicitly, and inserting a member above it would shift
        /// that value.
        /// </summary>
        [Description("Time Out of Sync"),
        EventType(EventType.Peak),
        DeviceType(DeviceType.Video)]
        TimeOutOfSync
    }

    //! Types of devices on a VSG
    public enum DeviceType
    {
        /// <summary>
        /// Members other than Unknown are numbered implicitly, so adding a member anywhere but at
        /// the end renumbers the rest.
        /// </summary>
        Unknown = 0,
        Video,
        Audio,
        Relay,
        Input
    }

    public enum OnvifDataType
    {
        /// <summary>
        /// The order fixes the numeric values 0, 1 and 2, so members must only be added at the end.
        /// </summary>
        Boolean = 0,            // 0 or 1
        Integer,                // 32bit integer  
        Text,                   // bytes containing null character
    }


    //====================================================
    // Contains configured event identification
    public interface ISimpleItem
    {
        //VSG Identifier
        string Name { get; }

        // Type of data carried by the state or peak event
        string Value { get; }

        //Events data type see@ref OnvifDataType
        OnvifDataType Type { get; }

        // true to accept matching conditions of Any or All
        EventMatch MatchCondition { get; set; }
    }
}
