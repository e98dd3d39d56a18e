/*
 * Names LSN diagnostic value states as ushort codes that run without gaps from 0x0000 to 0x0092,
 * 147 in all. Each has a Description attribute that repeats the member name with the same
 * spelling. The written numbers, not the line order, define each member, so moving lines changes
 * nothing, while editing a hex value changes which name every existing raw code maps to. Unlike
 * LsnDiagnosticFunctionID there is no Count member, so the number of entries has to come from
 * Enum.GetValues.
 */
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    public enum LsnDiagnosticValueStatusTypes : ushort
    {
        /// <summary>
        /// Zero is A_D_CONVERTER_FAULT, so default(LsnDiagnosticValueStatusTypes) and any field
        /// left unset read as this fault, not as a neutral state.
        /// </summary>
        [Description("A_D_CONVERTER_FAULT")]
        A_D_CONVERTER_FAULT = 0x0000,
        [Description("AIR_REGULATOR_AT_LIMITS")]
        AIR_REGULATOR_AT_LIMITS = 0x0001,
        [Description("AIRFLOW_TOO_LARGE")]
        AIRFLOW_TOO_LARGE = 0x0002,
        [Description("AIRFLOW_TOO_SMALL")]
        AIRFLOW_TOO_SMALL = 0x0003,
        /// <summary>
        /// The list is not alphabetical: TEST_FAILURE_ALARM (0x04) sits among the A names while
        /// TEST_FAILURE_TAMPER is 0x86, so related names need not have nearby values.
        /// </summary>
        [Description("TEST_FAILURE_ALARM")]
        TEST_FAILURE_ALARM = 0x0004,
        [Description("ANTENNA_FAULT")]
        ANTENNA_FAULT = 0x0005,
        [Description("ANTIMASK_ALARM")]
        ANTIMASK_ALARM = 0x0006,
        [Description("ANTIMASK_SPRAY_ALARM")]
        ANTIMASK_SPRAY_ALARM = 0x0007,
        [Description("APPLICATION_FAULT")]
        APPLICATION_FAULT = 0x0008,
        [Description("APPLICATION_INDICATOR_FAULT")]
        APPLICATION_INDICATOR_FAULT = 0x0009,
        /// <summary>
        /// The member name and its Description keep the same spelling; changing one without the
        /// other makes the Description text differ from ToString().
        /// </summary>
        [Description("TIMEOUT_ARMING_DIARMING_REQUEST")]
        TIMEOUT_ARMING_DIARMING_REQUEST = 0x000A,
        [Description("ALARM_ATTACK_COUNTER")]
        ALARM_ATTACK_COUNTER = 0x000B,
        [Description("AUTO_DETECT")]
        AUTO_DETECT = 0x000C,
        /// <summary>
        /// AUX_SHORT_ON_LINE1 and AUX_SHORT_ON_LINE2 are 0x0D and 0x0E, so here the line-2 code is
        /// the line-1 code plus one, unlike the CLEANME group further down.
        /// </summary>
        [Description("AUX_SHORT_ON_LINE1")]
        AUX_SHORT_ON_LINE1 = 0x000D,
        [Description("AUX_SHORT_ON_LINE2")]
        AUX_SHORT_ON_LINE2 = 0x000E,
        [Description("AUX_POWER_TROUBLE")]
        AUX_POWER_TROUBLE = 0x000F,
        [Description("COMUNICATION_ERROR_BASIC_BOARD")]
        COMUNICATION_ERROR_BASIC_BOARD = 0x0010,
        [Description("FAULT_BASIC_BOARD")]
        FAULT_BASIC_BOARD = 0x0011,
        [Description("NO_FEEDBACK_FROM_BEACON")]
        NO_FEEDBACK_FROM_BEACON = 0x0012,
        [Description("BLOCKED_TAG_OR_USER")]
        BLOCKED_TAG_OR_USER = 0x0013,
        [Description("BOLT_CONTACT_NOT_CLOSED")]
        BOLT_CONTACT_NOT_CLOSED = 0x0014,
        [Description("BUS_INIT")]
        BUS_INIT = 0x0015,
        /// <summary>
        /// C_SENSOR_ALARM, PREALARM and FAULT run from 0x16 to 0x18; the O_SENSOR pair (0x6D, 0x6E)
        /// and the T_SENSOR pair (0x88, 0x89) keep the same alarm-then-prealarm order.
        /// </summary>
        [Description("C_SENSOR_ALARM")]
        C_SENSOR_ALARM = 0x0016,
        [Description("C_SENSOR_PREALARM")]
        C_SENSOR_PREALARM = 0x0017,
        [Description("C_SENSOR_FAULT")]
        C_SENSOR_FAULT = 0x0018,
        [Description("CONFIG_RUNNING_MODE")]
        CONFIG_RUNNING_MODE = 0x0019,
        [Description("CONFIGURATION_FAULT")]
        CONFIGURATION_FAULT = 0x001A,
        [Description("PROCESSOR_ERROR")]
        PROCESSOR_ERROR = 0x001B,
        [Description("COUPLER_FAULT")]
        COUPLER_FAULT = 0x001C,
        /// <summary>
        /// The coupler line codes are adjacent: COUPLER_FAULT_IN_LINE_1 is 0x1D and
        /// COUPLER_FAULT_IN_LINE_2 is 0x1E, right after the general COUPLER_FAULT at 0x1C.
        /// </summary>
        [Description("COUPLER_FAULT_IN_LINE_1")]
        COUPLER_FAULT_IN_LINE_1 = 0x001D,
        [Description("COUPLER_FAULT_IN_LINE_2")]
        COUPLER_FAULT_IN_LINE_2 = 0x001E,
        [Description("DETACHED")]
        DETACHED = 0x001F,
        /// <summary>
        /// Numbered pairs such as MODULE1_FAULT/MODULE2_FAULT (0x20, 0x21),
        /// HARDWARE_1_FAULT/HARDWARE_2_FAULT (0x23, 0x24) and WRONG_RESISTANCE_AT_FEEDBACK_1/2
        /// (0x36, 0x37) sit on consecutive values, the second being the first plus one.
        /// </summary>
        [Description("MODULE1_FAULT")]
        MODULE1_FAULT = 0x0020,
        [Description("MODULE2_FAULT")]
        MODULE2_FAULT = 0x0021,
        [Description("CONFIGURED_ACTUAL_MISMATCH")]
        CONFIGURED_ACTUAL_MISMATCH = 0x0022,
        [Description("HARDWARE_1_FAULT")]
        HARDWARE_1_FAULT = 0x0023,
        [Description("HARDWARE_2_FAULT")]
        HARDWARE_2_FAULT = 0x0024,
        /// <summary>
        /// HARDWARE_FAULT (0x25) and HW_FAULT (0x5D) are separate codes, as are CONFIGURATION_FAULT
        /// (0x1A) and CONFIG_FAULT (0x5B); a comparison with one never matches the other.
        /// </summary>
        [Description("HARDWARE_FAULT")]
        HARDWARE_FAULT = 0x0025,
        [Description("DETECTOR_MARKED_WRONGLY")]
        DETECTOR_MARKED_WRONGLY = 0x0026,
        /// <summary>
        /// DETECTOR_POLLUTED (0x27) stands apart from the POLLUTION_FAULT, HEAVY_POLLUTION and
        /// LIGHT_POLLUTION run at 0x74 to 0x76.
        /// </summary>
        [Description("DETECTOR_POLLUTED")]
        DETECTOR_POLLUTED = 0x0027,
        [Description("DISABLED")]
        DISABLED = 0x0028,
        /// <summary>
        /// The four DISARM_* entries are consecutive, from 0x29 to 0x2C.
        /// </summary>
        [Description("DISARM_ALWAYS_ALLOWED")]
        DISARM_ALWAYS_ALLOWED = 0x0029,
        [Description("DISARM_ALLOWED_WHEN_ALARM_PRESENT")]
        DISARM_ALLOWED_WHEN_ALARM_PRESENT = 0x002A,
        [Description("DISARM_ALLOWED_WHEN_ALARM_NOT_PRESENT")]
        DISARM_ALLOWED_WHEN_ALARM_NOT_PRESENT = 0x002B,
        [Description("DISARM_NOT_ALLOWED")]
        DISARM_NOT_ALLOWED = 0x002C,
        [Description("DOOR_OPENER")]
        DOOR_OPENER = 0x002D,
        [Description("E43_E44_NOT_CLOSED")]
        E43_E44_NOT_CLOSED = 0x002E,
        [Description("EEPROM_FAULT")]
        EEPROM_FAULT = 0x002F,
        /// <summary>
        /// ELEMENT_TROUBLE to ELEMENT_SHORT run from 0x30 to 0x33. The set also holds names such as
        /// ELEMENT_NORMAL (0x31) and ENABLED (0x34), so being a member of this enum does not by
        /// itself mark a fault.
        /// </summary>
        [Description("ELEMENT_TROUBLE")]
        ELEMENT_TROUBLE = 0x0030,
        [Description("ELEMENT_NORMAL")]
        ELEMENT_NORMAL = 0x0031,
        [Description("ELEMENT_OPEN")]
        ELEMENT_OPEN = 0x0032,
        [Description("ELEMENT_SHORT")]
        ELEMENT_SHORT = 0x0033,
        [Description("ENABLED")]
        ENABLED = 0x0034,
        [Description("ALARM_EXPLOSION")]
        ALARM_EXPLOSION = 0x0035,
        [Description("WRONG_RESISTANCE_AT_FEEDBACK_1")]
        WRONG_RESISTANCE_AT_FEEDBACK_1 = 0x0036,
        [Description("WRONG_RESISTANCE_AT_FEEDBACK_2")]
        WRONG_RESISTANCE_AT_FEEDBACK_2 = 0x0037,
        [Description("GENERAL_TROUBLE")]
        GENERAL_TROUBLE = 0x0038,
        [Description("GUEST")]
        GUEST = 0x0039,
        [Description("SABO_HIGH_TEMP")]
        SABO_HIGH_TEMP = 0x003A,
        [Description("HW_ACCESS")]
        HW_ACCESS = 0x003B,
        /// <summary>
        /// The LINE1 entries 0x3C to 0x40 and the LINE2 entries 0x41 to 0x45 keep the same order,
        /// so each LINE2 code is its LINE1 code plus 5: OPEN_CIRCUIT_IN_LINE_1 is 0x3F and
        /// OPEN_CIRCUIT_IN_LINE_2 is 0x44.
        /// </summary>
        [Description("CLEANME_FOR_LINE1")]
        CLEANME_FOR_LINE1 = 0x003C,
        [Description("GENERAL_TROUBLE_IN_LINE1")]
        GENERAL_TROUBLE_IN_LINE1 = 0x003D,
        [Description("LINE1_ON_FAILURE")]
        LINE1_ON_FAILURE = 0x003E,
        [Description("OPEN_CIRCUIT_IN_LINE_1")]
        OPEN_CIRCUIT_IN_LINE_1 = 0x003F,
        [Description("SHORT_CIRCUIT_IN_LINE_1")]
        SHORT_CIRCUIT_IN_LINE_1 = 0x0040,
        [Description("CLEANME_FOR_LINE2")]
        CLEANME_FOR_LINE2 = 0x0041,
        [Description("GENERAL_TROUBLE_IN_LINE2")]
        GENERAL_TROUBLE_IN_LINE2 = 0x0042,
        [Description("LINE2_ON_FAILURE")]
        LINE2_ON_FAILURE = 0x0043,
        [Description("OPEN_CIRCUIT_IN_LINE_2")]
        OPEN_CIRCUIT_IN_LINE_2 = 0x0044,
        [Description("SHORT_CIRCUIT_IN_LINE_2")]
        SHORT_CIRCUIT_IN_LINE_2 = 0x0045,
        [Description("TROUBLE_PL5")]
        TROUBLE_PL5 = 0x0046,
        [Description("TROUBLE_PL6")]
        TROUBLE_PL6 = 0x0047,
        /// <summary>
        /// CLEAN_ME (0x48) and LINE_ON_FAILURE (0x49) are separate from the per-line
        /// CLEANME_FOR_LINE1/2 and LINE1/2_ON_FAILURE codes above.
        /// </summary>
        [Description("CLEAN_ME")]
        CLEAN_ME = 0x0048,
        [Description("LINE_ON_FAILURE")]
        LINE_ON_FAILURE = 0x0049,
        [Description("OPEN_IN_INPUT")]
        OPEN_IN_INPUT = 0x004A,
        [Description("SHORT_IN_INPUT")]
        SHORT_IN_INPUT = 0x004B,
        [Description("ALARM_INTEGRATION")]
        ALARM_INTEGRATION = 0x004C,
        [Description("ISOLATION_FAULT")]
        ISOLATION_FAULT = 0x004D,
        [Description("KEYPAD_TROUBLE")]
        KEYPAD_TROUBLE = 0x004E,
        [Description("MOB_INIT")]
        MOB_INIT = 0x004F,
        [Description("MOB_STOP")]
        MOB_STOP = 0x0050,
        [Description("LIFE_BIT_FAULT")]
        LIFE_BIT_FAULT = 0x0051,
        [Description("LIGHT_IN_OPTICAL_CHAMBER_FAULT")]
        LIGHT_IN_OPTICAL_CHAMBER_FAULT = 0x0052,
        [Description("LOOP_DISCONNECTED_TO_STUBS")]
        LOOP_DISCONNECTED_TO_STUBS = 0x0053,
        /// <summary>
        /// LOOP_WORKING_FROM_CP1 and LOOP_WORKING_FROM_CP2 are 0x54 and 0x55, right after
        /// LOOP_DISCONNECTED_TO_STUBS at 0x53.
        /// </summary>
        [Description("LOOP_WORKING_FROM_CP1")]
        LOOP_WORKING_FROM_CP1 = 0x0054,
        [Description("LOOP_WORKING_FROM_CP2")]
        LOOP_WORKING_FROM_CP2 = 0x0055,
        [Description("LOW_BATTERY_VOLTAGE_FAULT")]
        LOW_BATTERY_VOLTAGE_FAULT = 0x0056,
        [Description("LOW_VOLTAGE_FAULT")]
        LOW_VOLTAGE_FAULT = 0x0057,
        [Description("ALARM_MAGNETIC_SWITCH")]
        ALARM_MAGNETIC_SWITCH = 0x0058,
        [Description("ALARM_MICRO_ULTRA")]
        ALARM_MICRO_ULTRA = 0x0059,
        [Description("ELEMENT_NOT_PRESENT")]
        ELEMENT_NOT_PRESENT = 0x005A,
        [Description("CONFIG_FAULT")]
        CONFIG_FAULT = 0x005B,
        [Description("MODULE_ERROR")]
        MODULE_ERROR = 0x005C,
        [Description("HW_FAULT")]
        HW_FAULT = 0x005D,
        [Description("MODULE_NOT_FOUND")]
        MODULE_NOT_FOUND = 0x005E,
        /// <summary>
        /// The four LSN_NAC_* codes run from 0x5F to 0x62 without gaps.
        /// </summary>
        [Description("LSN_NAC_BATT_FAILURE")]
        LSN_NAC_BATT_FAILURE = 0x005F,
        [Description("LSN_NAC_MAIN_FAILURE")]
        LSN_NAC_MAIN_FAILURE = 0x0060,
        [Description("LSN_NAC_OPEN_CIRCUIT")]
        LSN_NAC_OPEN_CIRCUIT = 0x0061,
        [Description("LSN_NAC_SHORT_CIRCUIT")]
        LSN_NAC_SHORT_CIRCUIT = 0x0062,
        [Description("NO_PARAM_PERMISSION")]
        NO_PARAM_PERMISSION = 0x0063,
        [Description("NO_CURRENT_GIVEN")]
        NO_CURRENT_GIVEN = 0x0064,
        [Description("ALL_FREQ_CHANNELS_OCCUPIED_FAULT")]
        ALL_FREQ_CHANNELS_OCCUPIED_FAULT = 0x0065,
        [Description("INFO_NOT_AVAILABLE")]
        INFO_NOT_AVAILABLE = 0x0066,
        /// <summary>
        /// PL2_LOCAL_EVAL_FAILED (0x67) and PL3_LOCAL_EVAL_FAILED (0x68) are adjacent, while
        /// TROUBLE_PL5 and TROUBLE_PL6 sit at 0x46 and 0x47.
        /// </summary>
        [Description("PL2_LOCAL_EVAL_FAILED")]
        PL2_LOCAL_EVAL_FAILED = 0x0067,
        [Description("PL3_LOCAL_EVAL_FAILED")]
        PL3_LOCAL_EVAL_FAILED = 0x0068,
        [Description("NO_LOOP_CONFIGURED")]
        NO_LOOP_CONFIGURED = 0x0069,
        [Description("NO_PARAM_TIMEGROUP_PERMISSION")]
        NO_PARAM_TIMEGROUP_PERMISSION = 0x006A,
        [Description("OPERATION")]
        OPERATION = 0x006B,
        [Description("ELEMENT_NOT_ACCESIBLE")]
        ELEMENT_NOT_ACCESIBLE = 0x006C,
        [Description("O_SENSOR_ALARM")]
        O_SENSOR_ALARM = 0x006D,
        [Description("O_SENSOR_PREALARM")]
        O_SENSOR_PREALARM = 0x006E,
        [Description("OPTICAL_FAULT")]
        OPTICAL_FAULT = 0x006F,
        [Description("REF_VOLT_OUT_OF_RANGE")]
        REF_VOLT_OUT_OF_RANGE = 0x0070,
        [Description("OPEN_IN_MONITORED_OUTPUT")]
        OPEN_IN_MONITORED_OUTPUT = 0x0071,
        [Description("SHORT_IN_MONITORED_OUTPUT")]
        SHORT_IN_MONITORED_OUTPUT = 0x0072,
        [Description("ALARM_PIR")]
        ALARM_PIR = 0x0073,
        [Description("POLLUTION_FAULT")]
        POLLUTION_FAULT = 0x0074,
        [Description("HEAVY_POLLUTION")]
        HEAVY_POLLUTION = 0x0075,
        [Description("LIGHT_POLLUTION")]
        LIGHT_POLLUTION = 0x0076,
        [Description("PRESSURE_OUTSIDE_LIMITS")]
        PRESSURE_OUTSIDE_LIMITS = 0x0077,
        [Description("BE_FAULT")]
        BE_FAULT = 0x0078,
        [Description("MODULE_REDUNDANT")]
        MODULE_REDUNDANT = 0x0079,
        /// <summary>
        /// The relay codes go open then short for each relay, so a relay-2 code is the matching
        /// relay-1 code plus 2: LSN_RLHV_RELAY1_OPEN is 0x7A and LSN_RLHV_RELAY2_OPEN is 0x7C.
        /// </summary>
        [Description("LSN_RLHV_RELAY1_OPEN")]
        LSN_RLHV_RELAY1_OPEN = 0x007A,
        [Description("LSN_RLHV_RELAY1_SHORT")]
        LSN_RLHV_RELAY1_SHORT = 0x007B,
        [Description("LSN_RLHV_RELAY2_OPEN")]
        LSN_RLHV_RELAY2_OPEN = 0x007C,
        [Description("LSN_RLHV_RELAY2_SHORT")]
        LSN_RLHV_RELAY2_SHORT = 0x007D,
        [Description("SELF_TEST_FAULT")]
        SELF_TEST_FAULT = 0x007E,
        [Description("TEST_GEN_FOR_SELF_TEST_FAULT")]
        TEST_GEN_FOR_SELF_TEST_FAULT = 0x007F,
        /// <summary>
        /// SENSOR1_FAULT to SENSOR4_FAULT are 0x80 to 0x83, so SENSORn_FAULT equals 0x7F + n; for
        /// example SENSOR3_FAULT is 0x7F + 3 = 0x82.
        /// </summary>
        [Description("SENSOR1_FAULT")]
        SENSOR1_FAULT = 0x0080,
        [Description("SENSOR2_FAULT")]
        SENSOR2_FAULT = 0x0081,
        [Description("SENSOR3_FAULT")]
        SENSOR3_FAULT = 0x0082,
        [Description("SENSOR4_FAULT")]
        SENSOR4_FAULT = 0x0083,
        [Description("ALARM_SHOCK_SENSOR")]
        ALARM_SHOCK_SENSOR = 0x0084,
        [Description("SABOTAGE")]
        SABOTAGE = 0x0085,
        [Description("TEST_FAILURE_TAMPER")]
        TEST_FAILURE_TAMPER = 0x0086,
        [Description("TEMP_LIMIT_REACHED")]
        TEMP_LIMIT_REACHED = 0x0087,
        [Description("T_SENSOR_ALARM")]
        T_SENSOR_ALARM = 0x0088,
        [Description("T_SENSOR_PREALARM")]
        T_SENSOR_PREALARM = 0x0089,
        [Description("THERMAL_FAULT")]
        THERMAL_FAULT = 0x008A,
        /// <summary>
        /// UNKNOWN_ELEMENT, UNKNOWN_TAG and UNKNOWN_TRANSMISSION_CODE are ordinary codes from 0x8B
        /// to 0x8D; a raw value above 0x92 casts to an unnamed value, not to any of these.
        /// </summary>
        [Description("UNKNOWN_ELEMENT")]
        UNKNOWN_ELEMENT = 0x008B,
        [Description("UNKNOWN_TAG")]
        UNKNOWN_TAG = 0x008C,
        [Description("UNKNOWN_TRANSMISSION_CODE")]
        UNKNOWN_TRANSMISSION_CODE = 0x008D,
        [Description("WAITING_FOR_LSN_START")]
        WAITING_FOR_LSN_START = 0x008E,
        [Description("WRONG_DETECTOR_MOUTNED")]
        WRONG_DETECTOR_MOUTNED = 0x008F,
        [Description("WRONG_ELEMENT")]
        WRONG_ELEMENT = 0x0090,
        [Description("WRONG_KEYPAD_CODE")]
        WRONG_KEYPAD_CODE = 0x0091,
        /// <summary>
        /// 0x0092 is the highest code, so a new state added after it as 0x0093 leaves every
        /// existing value unchanged.
        /// </summary>
        [Description("WRONG_USER_ID")]
        WRONG_USER_ID = 0x0092,
    }
}
