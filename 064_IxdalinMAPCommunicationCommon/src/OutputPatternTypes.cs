using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumeration defines OutputPattern types sent to panel for NAC.
    /// </summary>
    [Serializable]
    public enum OutputPatternTypes : byte
    {
        /// <summary>
        /// Zero is Invalid, so a default value is never a real pattern. The members after it take
        /// consecutive implicit values (Off = 1, SteadyPattern = 2 and so on). Reordering or
        /// inserting one changes every later wire value.
        /// </summary>
        Invalid = 0x00,

        Off,
        SteadyPattern,

        PulsedPatternOne,
        PulsedPatternTwo,
        PulsedPatternThree,
        PulsedPatternFour,

        LedPatternSlow,
        LedPatternMedium,
        LedPatternFast,

        KeypadSpeakerEntryDelay,
        KeypadSpeakerExitDelayFinal,
        KeypadSpeakerExitDelayStart,
        KeypadSpeakerChimeOnce,
        KeypadSpeakerChimeRepeat,
        KeypadSpeakerIntrusionAlarm,
        KeypadSpeakerIntrusionTrouble,
        KeypadSpeakerSystemTrouble,
        KeypadSpeakerIntrusionSupervisory,
        KeypadSpeakerAlarmTroubleTonedDown,
        DIN33404,

        SWEEP_50HZ,

        SWEEP_7HZ,
        FASTSWEEP,

        BACKUP_ALARM,

        INT_BS5839,

        ALT_BS5839,

        CONT_BS5839,

        ALT_BS5839_2HZ,

        INT_970HZ,

        INT_2900HZ,

        INT_1000HZ,

        MED_SWEEP,

        ALT_UK_MRKT,

        INT_UK_MRKT,

        INT_BACKUP,

        ALT_2HZ,

        SWP_1HZ,

        SWP_10HZ,

        SLOW_WHOOP,

        CNT_2900,

        FASTSWEEP_50HZ,

        FRENCH_FIRE,

        HOLLAND,

        PELICAN,

        CNT_SWEDISH,

        INT_SWEDISH,

        INT_SWEDISH_031711,

        US_3TONE,

        US_LFPATTERN,

        US_3HILO,

        /// <summary>
        /// New patterns must be added after this last one to keep the existing numbers.
        /// </summary>
        SOLRITRO_TORLARA,

        /// <summary>
        /// Speaker pattern without the pulsing of the others; appended after the last one.
        /// </summary>
        NoCoughing,

        // Names the object model uses: On is a steady output, and a panel report of the Invalid
        // pattern means the output is not connected.
        On = SteadyPattern,
        NotConnected = Invalid,
    }
}
