/*
 * Maps each known LSN diagnostic device type to a 16-bit code, stored as a ushort. Every value is
 * written out, and the lines are in no numeric order, so moving lines changes nothing;
 * Enum.GetValues still returns the members sorted by value. No member is zero, so
 * default(LsnDiagnosticDeviceTypes) is an unnamed value and not NONE. Casting a code missing from
 * this list gives an unnamed value rather than an error.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumeration defines all known values for the LsnDiagnosticDeviceType.
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticDeviceTypes : ushort
    {
        AT100 = 0xA500,
        CONV4_LSNI = 0x1C00, // 7168
        DM210 = 0xF900,
        /// <summary>
        /// DM210i (0xF901) differs from DM210 (0xF900) only in the low byte, as LSN_PRO_16K
        /// (0x5180) does from PIR_MOTION_ANTIMASK (0x5100); masking off the low byte before
        /// comparing would merge such pairs.
        /// </summary>
        DM210i = 0xF901,
        DOW1171 = 0x1500, // 5376
        DS240 = 0x0B00, // 2816
        DS935_IR160 = 0xF400,
        EMIL120 = 0x8100,
        EMK36S_AMKS = 0xFE00,
        EMK36_AMK = 0xFD00,
        EV125_EV425 = 0xF200,
        EV435 = 0x6000,
        FAH_T420 = 0x100A,
        FAP_DO420 = 0x101B,
        FAP_DOC420 = 0x101A,
        FAP_DOT420 = 0x1019,
        FAP_DOTC420 = 0x1018,
        FAP_O420 = 0x1009,
        FAP_O500 = 0x0C00,
        FAP_O500_US = 0x100E,
        FAP_O520 = 0x100C,
        FAP_OC420 = 0x1008,
        FAP_OC500 = 0x0D00,
        FAP_OC500_US = 0x100F,
        FAP_OC520 = 0x100D,
        FAP_OT420 = 0x1007,
        FAP_OTC420 = 0x1006,
        FAS420TP1 = 0x1020,
        FAS420TP2 = 0x1021,
        FAS420TT1 = 0x1022,
        FAS420TT2 = 0x1023,
        FBF100 = 0xAA00,
        FK100 = 0x1600, // 5,632
        FLM420I2B = 0x1F00,
        FLM420I2D = 0x1E00,
        FLM420I2WE = 0x1D00,
        FLM420I8R1 = 0x3000,
        FLM420NAC = 0x1800,
        FLM420O2B = 0xC400,
        FLM420O2D = 0xC600,
        FLM420O2WE = 0xC200,
        FLM420O8I2 = 0x3100,
        FLM420R1B = 0xC500,
        FLM420R1D = 0xC700,
        FLM420R1WE = 0xC300,
        FLM420RHV = 0x1900,
        FLM420RHVFAN = 0x1A00,
        FLM420RLV8 = 0x3200,
        FLMI420 = 0xC100, // 49,408
        FMM420 = 0xC000, // 49,152
        FNM420AB = 0x4100,
        FNM420BS = 0x4000, // 16,384
        FNM420UAB = 0x4300,
        FNM420UBS = 0x4200,
        FNS420R = 0xC800, // 51,200
        GBS_2036 = 0xF700,
        GM570 = 0x9700,
        GM580 = 0x9B00,
        IC400 = 0xF101,
        IF100 = 0x7100,
        IR200 = 0xF000, // 61,440
        IR210 = 0x9000, // 36,864
        IR212 = 0xB100,
        IR250 = 0x9300,
        KD55 = 0xA400,
        KD55_1 = 0xFC00,
        MSS400 = 0x0E00, // 3,584
        MSS401 = 0x0F00, // 3,840
        NAK100 = 0x2600, // 9,728
        NBK100 = 0x2000, // 8,192
        NBM110 = 0x2C00,
        ND100 = 0xA100,
        ND200 = 0xF800,
        NEV300 = 0xF102,
        NIM100 = 0x0400, // 1,024
        NKK100 = 0x2700,
        NKS100 = 0x9800,
        NNK100 = 0x8000, // 32,768
        NOM100 = 0x0200, // 512
        NONE = 0xFF00,
        NSB100 = 0x2400 ,// 9,216
        NTK100 = 0x2500 ,// 9,472
        NTM100 = 0x0300 ,// 768
        NVK100 = 0xA000 ,// 40,960
        OM200 = 0x1200,
        O400 = 0x0900, // 2,304
        OC400 = 0x0800 ,// 2,048
        OT200 = 0x1400,
        OT400 = 0x0700 ,// 1,792
        OTC400 = 0x0600, // 1,536
        PTHC_US = 0x1012,
        PTH_US = 0x1011,
        P_US = 0x1010,
        SE100 = 0xA600,
        SE110_120 = 0xAD00,
        SE200 = 0xA700,
        SE210_220 = 0xAE00,
        SE310_320 = 0xAC00 ,
        SE50_60 = 0xA900,
        SKI_SKA_100 = 0xFA00,
        PIR_MOTION_NO_ANTIMASK = 0x5000,
        PIR_MOTION_ANTIMASK = 0x5100,
        DUAL_PIR_ULTRA_MICRO = 0x5200,
        DUAL_ANTIMASK = 0x5300,
        SHOWCASE = 0x5400,
        VIBRATION = 0x5500,
        INFRA_BARRIER = 0x5600,
        T400 = 0x0A00, // 2,560
        TH_US = 0x1013,
        TM200 = 0x1300,
        UNI100 = 0xF100, // 61,696
        UP350 = 0x9200,
        UP370 = 0x9600,
        /// <summary>
        /// 0x1000 shares its high byte with the run of 0x10xx codes from FAP_OTC420 0x1006 up to
        /// TITANUS_MICROSENS 0x1024, so a check on the high byte alone matches all of them.
        /// </summary>
        LSNI_CMN_FIRE = 0x1000, // 4096
        TITANUS_MICROSENS = 0x1024, // 4,132
        DS840 = 0x5280,
        IR270 = 0x51C0,
        /// <summary>
        /// Same value as OC400 (0x0800), and OTC410 below equals OTC400 (0x0600). A raw 0x0800
        /// cannot tell which name it came from, and ToString or Enum.GetName returns one of the two
        /// with no defined choice.
        /// </summary>
        OC410 = 0x0800,
        OTC410 = 0x0600,
        LSN_PRO_16K = 0x5180,
        LSN_PRO_18K = 0x5380,
        ATG420 = 0x3600,
        ATB420 = 0x3700,
    }
}
