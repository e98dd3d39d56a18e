/*
 * Names LSN diagnostic sensitivity settings as ushort codes that run without gaps from 0 to 60,
 * with the decimal value written beside each one. Zero is SENS_135_DEG_F, so an unset value reads
 * as that setting.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumeration defines all known sensitivity types.
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticSensitivityTypes : ushort
    {
        /// <summary>
        /// From 0x00 to 0x0D, each temperature's plain entry is even and its _ROR entry is the next
        /// odd value, so the low bit alone separates them: SENS_165_DEG_F is 6 and
        /// SENS_165_DEG_F_ROR is 7.
        /// </summary>
        SENS_135_DEG_F = 0x00, // 0
        SENS_135_DEG_F_ROR = 0x01, // 1
        SENS_145_DEG_F = 0x02, // 2
        SENS_145_DEG_F_ROR = 0x03, // 3
        SENS_155_DEG_F = 0x04, // 4
        SENS_155_DEG_F_ROR = 0x05, // 5
        SENS_165_DEG_F = 0x06, // 6
        SENS_165_DEG_F_ROR = 0x07, // 7
        SENS_175_DEG_F = 0x08, // 8
        SENS_175_DEG_F_ROR = 0x09, // 9
        SENS_185_DEG_F = 0x0A, // 10
        SENS_185_DEG_F_ROR = 0x0B, // 11
        SENS_195_DEG_F = 0x0C, // 12
        SENS_195_DEG_F_ROR = 0x0D, // 13
        /// <summary>
        /// The even/odd pairing ends here; from 0x0E on, neighbouring values are not paired that
        /// way.
        /// </summary>
        SENS_SENSITIVITY_A1 = 0x0E, // 14
        SENS_SENSITIVITY_A1R = 0x0F, // 15
        SENS_SENSITIVITY_A2R = 0x10, // 16
        SENS_SENSITIVITY_A2S = 0x11, // 17
        SENS_SENSITIVITY_BR = 0x12, // 18
        SENS_SENSITIVITY_BS = 0x13, // 19
        SENS_CONFERENCE_PRODUCTION_LOCATION = 0x14, // 20
        SENS_CONFERENCE_ROOMS = 0x15, // 21
        SENS_GARAGES = 0x16, // 22
        SENS_HIGH_STORAGE_WAREHOUSE = 0x17, // 23
        SENS_KITCHEN_CASINOS = 0x18, // 24
        SENS_LEVEL1_HIGH = 0x19, // 25
        SENS_LEVEL2 = 0x1A, // 26
        SENS_LEVEL3 = 0x1B, // 27
        SENS_LEVEL4 = 0x1C, // 28
        SENS_LEVEL5_LOW = 0x1D, // 29
        SENS_OFFICE_AFTER_HOURS_EDP_HIGH = 0x1E, // 30
        SENS_OFFICE_AFTER_HOURS_EDP_ROOMS = 0x1F, // 31
        SENS_OFFICE_CONFERENCE_HALLS = 0x20, // 32
        SENS_OFFICE_DAY_MODE = 0x21, // 33
        SENS_OFFICE_GARAGES = 0x22, // 34
        SENS_PRODUCTION_STATION = 0x23, // 35
        SENS_THEATER_SCHOOLS = 0x24, // 36
        SENS_THEATER_SCHOOLS_OFFICE_DAY_MODE = 0x25, // 37
        SENS_WAREHOUSE = 0x26, // 38
        SENS_WAREHOUSE_OFFICE_GARAGE_KITCHEN = 0x27, // 39
        SENS_WAREHOUSE_PRODUCTION_LOCATION = 0x28, // 40
        SENS_CELL_0_05_USED = 0x29, // 41
        SENS_RAS_TTPS_LEVEL1_SENSITIVITY = 0x2A, // 42
        SENS_RAS_TTPS_LEVEL2_SENSITIVITY = 0x2B, // 43
        SENS_RAS_TTPS_LEVEL3_SENSITIVITY = 0x2C, // 44
        SENS_RAS_TTPS_LEVEL4_SENSITIVITY = 0x2D, // 45
        /// <summary>
        /// SENS_CELL_* entries break up the RAS_TTPS level run, so a level cannot be worked out
        /// from LEVEL1 by offset: LEVEL1 is 42 and LEVEL5 is 47, not 46.
        /// </summary>
        SENS_CELL_0_25_USED = 0x2E, // 46
        SENS_RAS_TTPS_LEVEL5_SENSITIVITY = 0x2F, // 47
        SENS_RAS_TTPS_LEVEL6_SENSITIVITY = 0x30, // 48
        SENS_RAS_TTPS_LEVEL7_SENSITIVITY = 0x31, // 49
        SENS_RAS_TTPS_LEVEL8_SENSITIVITY = 0x32, // 50
        SENS_CELL_0_8_USED = 0x33, // 51
        SENS_RAS_TTPS_LEVEL9_SENSITIVITY = 0x34, // 52
        SENS_RAS_TTPS_LEVEL10_SENSITIVITY = 0x35, // 53
        SENS_FIXED_TEMP_HEAT_ONLY = 0x36, // 54
        SENS_OPTICAL_CHEMICAL = 0x37, // 55
        SENS_DISABLED_OPTICAL_SENSOR_OFF = 0x38, // 56
        SENS_OPTICAL_ONLY = 0x39, // 57
        /// <summary>
        /// RAS_TMS_LEVEL3 (58) is a different member from RAS_TTPS_LEVEL3 (44); the two values
        /// differ.
        /// </summary>
        SENS_RAS_TMS_LEVEL3_SENSITIVITY = 0x3A, // 58
        SENS_RATE_OF_RISE_ONLY = 0x3B, // 59
        /// <summary>
        /// 60 is the highest value, so a new setting takes 61 to keep the run without gaps.
        /// </summary>
        SENS_DISABLED_HEAT_SENSOR_OFF = 0x3C, // 60
    }
}
