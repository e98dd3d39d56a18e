/*
 * Declares a fixed table of 32-bit integer codes: event message type identifiers named MSG_, plus
 * a short list of CAT_ category codes near the end. The class only holds compile-time constants,
 * and code elsewhere compares incoming type values against these names. Most message ids put a
 * 16-bit group number in the high word and a running number in the low word, which the trailing
 * notes write out; for example 16777217 is 0x01000001, shown as 0100.0001. Because the members are
 * const, each caller gets the values copied in at compile time, so changing a number means
 * rebuilding every dependent assembly.
 */
namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Static and made only of public const int members, so there are no instances, no state and no
    /// initialization order to respect, and no value changes at runtime. The source does not list
    /// ids in ascending order, and a few names share a value, so any code that maps a number back
    /// to a single name must choose which name to use.
    /// </summary>
    public static class AceEventTypeIds
    {
        /// <summary>
        /// Plain decimal 1000 with a zero high word. It is the smallest message value in the class
        /// and is larger than every CAT_ code, whose highest value is 0x0100 (256).
        /// </summary>
        public const int MSG_CLUPERSONDELETED = 1000;
        /// <summary>
        /// The five debug ids run 3000 to 3004 in the order trace, info, warning, error, panic. A
        /// range test such as id &gt;= MSG_DEBUGWARNING picks out warning, error and panic only as
        /// long as these stay consecutive and in this order.
        /// </summary>
        public const int MSG_DEBUGTRACE = 3000;
        public const int MSG_DEBUGINFO = 3001;
        public const int MSG_DEBUGWARNING = 3002;
        public const int MSG_DEBUGERROR = 3003;
        public const int MSG_DEBUGPANIC = 3004;

        /// <summary>
        /// Decimal 4016. This is a different number from MSG_DB_ENDTRANSACTION (0x7E000005) and
        /// from CAT_ENDTRANSACTION (4), so a match on one of these names never matches the others.
        /// </summary>
        public const int MSG_ENDTRANSACTION = 4016;
        /// <summary>
        /// 4018 and 4019 are adjacent plain decimals. No name in this class uses 4017.
        /// </summary>
        public const int MSG_TLG = 4018;
        public const int MSG_TLGIPC = 4019;

        /// <summary>
        /// Worked value: 16777216 is 2 to the 24th, or 0x01000000, so 16777217 is 0x01000001, with
        /// high word 0x0100 and low word 0x0001. Each following ACS id in this run is one more than
        /// the one before, up to 16777246 (0x0100001E).
        /// </summary>
        public const int MSG_ACS_DAY_CHANGED = 16777217; //I+CC0001    0100.0001k
        public const int MSG_ACS_TIME_CHANGED = 16777218; //I+CC0002    0100.0002k
        /// <summary>
        /// On/off pairs are adjacent, but their order is not the same throughout. ASM_ON 0x0003
        /// comes before ASM_OFF 0x0004, while MAN_OFF 0x0012 comes before MAN_ON 0x0013.
        /// </summary>
        public const int MSG_ACS_ASM_ON = 16777219; //I+CC0003    0100.0003k
        public const int MSG_ACS_ASM_OFF = 16777220; //I+CC0004    0100.0004k
        public const int MSG_ACS_LINE_OK = 16777221; //I+CC0005    0100.0005k
        public const int MSG_ACS_LINE_DOWN = 16777222; //I+CC0006    0100.0006k
        public const int MSG_ACS_WARMSTART = 16777223; //I+CC0007    0100.0007k
        public const int MSG_ACS_COLDSTART = 16777224; //I+CC0008    0100.0008k
        public const int MSG_ACS_MAC_COLDSTART = 16777225; //I+CC0009    0100.0009k
        public const int MSG_ACS_PROGRAM_START = 16777226; //I+CC000A    0100.000Ak
        public const int MSG_ACS_PROGRAM_END = 16777227; //I+CC000B    0100.000Bk
        public const int MSG_ACS_INIT_START = 16777228; //I+CC000C    0100.000Ck
        public const int MSG_ACS_INIT_END = 16777229; //I+CC000D    0100.000Dk
        public const int MSG_ACS_DLL_START = 16777230; //I+CC000E    0100.000Ek
        public const int MSG_ACS_DLL_END = 16777231; //I+CC000F    0100.000Fk
        public const int MSG_ACS_MASTER_SYSTEM = 16777232; //I+CC0010    0100.0010k
        public const int MSG_ACS_SLAVE_SYSTEM_STOP = 16777233; //I+CC0011    0100.0011k
        public const int MSG_ACS_MAN_OFF = 16777234; //I+CC0012    0100.0012k
        public const int MSG_ACS_MAN_ON = 16777235; //I+CC0013    0100.0013k
        public const int MSG_ACS_ACCESS_ERROR_DOSI_ENTRY = 16777236; //I+CC0014    0100.0014k
        /// <summary>
        /// The five TR_ ids take 0x0015 to 0x0019 with no gaps, including the not-plausible and
        /// not-allowed errand ids.
        /// </summary>
        public const int MSG_ACS_TR_COMMING = 16777237; //I+CC0015    0100.0015k
        public const int MSG_ACS_TR_LEAVING = 16777238; //I+CC0016    0100.0016k
        public const int MSG_ACS_TR_BUSINESS_ERRAND = 16777239; //I+CC0017    0100.0017k
        public const int MSG_ACS_TR_NOT_PLAUSIBLE = 16777240; //I+CC0018    0100.0018k
        public const int MSG_ACS_TR_BUSINESS_ERRAND_NOT_ALLOWED = 16777241; //I+CC0019    0100.0019k
        public const int MSG_ACS_ACCESS_PRESENT_UPDATE = 16777242; //I+CC001A    0100.001Ak
        public const int MSG_ACS_ACCESS_ERROR_DOSI_EXIT = 16777243; //I+CC001B    0100.001Bk
        public const int MSG_ACS_CARD_COLLECT = 16777244; //I+CC001C    0100.001Ck
        public const int MSG_ACS_DOOR_NOT_SHARP = 16777245; //I+CC001D    0100.001Dk
        public const int MSG_ACS_WITHDRAW_CARD = 16777246; //I+CC001E    0100.001Ek

        /// <summary>
        /// 16777472 is 0x01000100. The low word jumps from 0x001E to 0x0100, so the ACS ids fall
        /// into runs keyed by the third hex digit: this run uses 0x01xx, and the next one starts at
        /// 0x0201.
        /// </summary>
        public const int MSG_ACS_ACSTATECHANGE = 16777472; //I+CC0100    0100.0100k
        public const int MSG_ACS_DEVICE_ONLINE = 16777473; //I+CC0101    0100.0101k
        public const int MSG_ACS_DEVICE_NORMAL = 16777474; //I+CC0102    0100.0102k
        public const int MSG_ACS_DEVICE_OFFLINE = 16777475; //I+CC0103    0100.0103k
        public const int MSG_ACS_DEVICE_BLOCKED = 16777476; //I+CC0104    0100.0104k
        public const int MSG_ACS_DEVICE_MANUAL_MODE = 16777477; //I+CC0105    0100.0105k
        public const int MSG_ACS_DOOR_BLOCKED = 16777478; //I+CC0106    0100.0106k
        public const int MSG_ACS_DOOR_OPEN_PERM = 16777479; //I+CC0107    0100.0107k
        public const int MSG_ACS_DEVICE_STATUS_UNKNOWN = 16777480; //I+CC0108    0100.0108k

        /// <summary>
        /// 16777729 is 0x01000201. The entries that follow are not in numeric order: the two
        /// alarm-suppression names take 0x0216 and 0x0217 ahead of 0x0204, so reading the list top
        /// to bottom does not show the next free number.
        /// </summary>
        public const int MSG_ACS_DOOR_OPEN = 16777729; //I+CC0201    0100.0201k
        public const int MSG_ACS_DOOR_OPEN_TOO_LONG = 16777730; //I+CC0202    0100.0202k
        public const int MSG_ACS_DOOR_OPEN_UNAUTHORIZED = 16777731; //I+CC0203    0100.0203k
        /// <summary>
        /// Holds 16777750 (0x01000216), the same value as MSG_ACS_LOCAL_DOOR_OPEN further down. Any
        /// equality test treats the two names as one id, and a C# switch cannot list both as case
        /// labels because duplicate case values do not compile.
        /// </summary>
        public const int MSG_ACS_DOOR_OPEN_IN_ALARM_SUPRESSION_MODE = 16777750; //I+CC0216    0100.0216k
        public const int MSG_ACS_DOOR_CLOSED = 16777732; //I+CC0204    0100.0204k
        /// <summary>
        /// 16777751 (0x01000217) is also the value of MSG_ACS_LOCAL_DOOR_CLOSED, so comparisons and
        /// switch labels behave as described for the open pair above.
        /// </summary>
        public const int MSG_ACS_DOOR_CLOSED_IN_ALARM_SUPRESSION_MODE = 16777751; //I+CC0217    0100.0217k
        public const int MSG_ACS_DOOR_OPERATION_ERROR = 16777733; //I+CC0205    0100.0205k
        /// <summary>
        /// FINGERPRINT, DMS, WEIGHT_CONTROL and ACTIVITY_CONTROL each have an ON id followed by an
        /// OFF id one higher, starting at 0x0206, 0x0208, 0x020F and 0x0211.
        /// </summary>
        public const int MSG_ACS_FINGERPRINT_ON = 16777734; //I+CC0206    0100.0206k
        public const int MSG_ACS_FINGERPRINT_OFF = 16777735; //I+CC0207    0100.0207k
        public const int MSG_ACS_DMS_ON = 16777736; //I+CC0208    0100.0208k
        public const int MSG_ACS_DMS_OFF = 16777737; //I+CC0209    0100.0209k
        /// <summary>
        /// SABOTAGE_ALERT 0x020A and SABOTAGE_OK 0x020B use the alert-then-OK layout that the
        /// power, DC, battery and CMOS pairs also follow. POWER_ALERT_SHUT_DOWN at 0x020E has no OK
        /// partner.
        /// </summary>
        public const int MSG_ACS_SABOTAGE_ALERT = 16777738; //I+CC020A    0100.020Ak
        public const int MSG_ACS_SABOTAGE_OK = 16777739; //I+CC020B    0100.020Bk
        public const int MSG_ACS_POWER_ALERT = 16777740; //I+CC020C    0100.020Ck
        public const int MSG_ACS_POWER_OK = 16777741; //I+CC020D    0100.020Dk
        public const int MSG_ACS_POWER_ALERT_SHUT_DOWN = 16777742; //I+CC020E    0100.020Ek
        public const int MSG_ACS_WEIGHT_CONTROL_ON = 16777743; //I+CC020F    0100.020Fk
        public const int MSG_ACS_WEIGHT_CONTROL_OFF = 16777744; //I+CC0210    0100.0210k
        public const int MSG_ACS_ACTIVITY_CONTROL_ON = 16777745; //I+CC0211    0100.0211k
        public const int MSG_ACS_ACTIVITY_CONTROL_OFF = 16777746; //I+CC0212    0100.0212k
        public const int MSG_ACS_PANIC_BUTTON = 16777747; //I+CC0213    0100.0213k
        /// <summary>
        /// START_LOCAL_OPEN 0x0214 and END_LOCAL_OPEN 0x0215 sit just before the LOCAL_DOOR pair at
        /// 0x0216 and 0x0217.
        /// </summary>
        public const int MSG_ACS_START_LOCAL_OPEN = 16777748; //I+CC0214    0100.0214k
        public const int MSG_ACS_END_LOCAL_OPEN = 16777749; //I+CC0215    0100.0215k
        /// <summary>
        /// 0x01000216. The alarm-suppression open id above carries the same number.
        /// </summary>
        public const int MSG_ACS_LOCAL_DOOR_OPEN = 16777750; //I+CC0216    0100.0216k
        public const int MSG_ACS_LOCAL_DOOR_CLOSED = 16777751; //I+CC0217    0100.0217k
        public const int MSG_ACS_POWER_DC_ALERT = 16777752; //I+CC0218    0100.0218k
        public const int MSG_ACS_POWER_DC_OK = 16777753; //I+CC0219    0100.0219k
        public const int MSG_ACS_POWER_BAT_ALERT = 16777754; //I+CC021A    0100.021Ak
        public const int MSG_ACS_POWER_BAT_OK = 16777755; //I+CC021B    0100.021Bk
        public const int MSG_ACS_CMOS_BAT_LOW = 16777756; //I+CC021C    0100.021Ck
        public const int MSG_ACS_CMOS_BAT_OK = 16777757; //I+CC021D    0100.021Dk
        /// <summary>
        /// 16777760 is 0x01000220, leaving 0x021E and 0x021F unused. The five priority variants
        /// follow at 0x0221 to 0x0225, so priority n maps to 16777760 + n; for example PRIO_3 is
        /// 16777763.
        /// </summary>
        public const int MSG_ACS_S5_MESSAGE = 16777760; //I+CC0220    0100.0220k
        public const int MSG_ACS_S5_MESSAGE_PRIO_1 = 16777761; //I+CC0221   0100.0221k
        public const int MSG_ACS_S5_MESSAGE_PRIO_2 = 16777762; //I+CC0222   0100.0222k
        public const int MSG_ACS_S5_MESSAGE_PRIO_3 = 16777763; //I+CC0223   0100.0223k
        public const int MSG_ACS_S5_MESSAGE_PRIO_4 = 16777764; //I+CC0224   0100.0224k
        public const int MSG_ACS_S5_MESSAGE_PRIO_5 = 16777765; //I+CC0225   0100.0225k

        /// <summary>
        /// 16777985 is 0x01000301, the start of the 0x03xx run, which has no gaps up to 0x030D
        /// (16777997).
        /// </summary>
        public const int MSG_ACS_ACCESS = 16777985; //I+CC0301    0100.0301k
        public const int MSG_ACS_ACCESS_AREA_UPDATE = 16777986; //I+CC0302    0100.0302k
        public const int MSG_ACS_ACCESS_ONCE = 16777987; //I+CC0303    0100.0303k
        public const int MSG_ACS_ACCESS_PINCODE_ALARM = 16777988; //I+CC0304    0100.0304k
        public const int MSG_ACS_ACCESS_ERROR = 16777989; //I+CC0305    0100.0305k
        public const int MSG_ACS_ACCESS_ONCE_TIMEOUT = 16777990; //I+CC0306    0100.0306k
        public const int MSG_ACS_ACCESS_TIMEOUT = 16777991; //I+CC0307    0100.0307k
        public const int MSG_ACS_ACCESS_AREA_FULL = 16777992; //I+CC0308    0100.0308k
        public const int MSG_ACS_ACCESS_GROUP_TIMEOUT = 16777993; //I+CC0309    0100.0309k
        public const int MSG_ACS_ACCESS_GROUP_ERROR = 16777994; //I+CC030A    0100.030Ak
        public const int MSG_ACS_NO_ACCESS_TO_CONTROL = 16777995; //I+CC030B    0100.030Bk
        public const int MSG_ACS_REMOTE_DECONTROL = 16777996; //I+CC030C    0100.030Ck
        public const int MSG_ACS_ACCESS_BY_ORDERNO = 16777997; //I+CC030D    0100.030Dk

        /// <summary>
        /// 16778241 is 0x01000401. This card and verification run is the longest unbroken one in
        /// the ACS group, rising by one up to 0x042A (16778282), 42 values in all.
        /// </summary>
        public const int MSG_ACS_CARD_CHECKSUM_ERROR = 16778241; //I+CC0401    0100.0401k
        public const int MSG_ACS_CARD_NO_MEMBERSHIP = 16778242; //I+CC0402    0100.0402k
        public const int MSG_ACS_CARD_WRONG_VERSION = 16778243; //I+CC0403    0100.0403k
        public const int MSG_ACS_CARD_BLACK_LIST = 16778244; //I+CC0404    0100.0404k
        public const int MSG_ACS_CARD_UNKNOWN = 16778245; //I+CC0405    0100.0405k
        public const int MSG_ACS_CARD_NOT_VALID = 16778246; //I+CC0406    0100.0406k
        public const int MSG_ACS_CARD_BLOCKED = 16778247; //I+CC0407    0100.0407k
        public const int MSG_ACS_CARD_NOT_AUTHORIZED = 16778248; //I+CC0408    0100.0408k
        public const int MSG_ACS_CARD_WRONG_AREA = 16778249; //I+CC0409    0100.0409k
        public const int MSG_ACS_CARD_IN_USE = 16778250; //I+CC040A    0100.040Ak
        public const int MSG_ACS_CARD_ANTI_PASSBACK = 16778251; //I+CC040B    0100.040Bk
        public const int MSG_ACS_CARD_TIMEMODEL = 16778252; //I+CC040C    0100.040Ck
        public const int MSG_ACS_CARD_ATM_TIMEMODEL = 16778253; //I+CC040D    0100.040Dk
        /// <summary>
        /// PINCODE_ERROR 0x040E and PINCODE_MULTI_ERROR 0x040F are adjacent. The related
        /// PINCODE_LOCKED and NO_PINCODE come later, at 0x041E and 0x0424.
        /// </summary>
        public const int MSG_ACS_PINCODE_ERROR = 16778254; //I+CC040E    0100.040Ek
        public const int MSG_ACS_PINCODE_MULTI_ERROR = 16778255; //I+CC040F    0100.040Fk
        /// <summary>
        /// Finger and DMS denial and timeout use the same layout: FINGER_DENIED 0x0410,
        /// FINGER_TIMEOUT 0x0411, DMS_DENIED 0x0412, DMS_TIMEOUT 0x0413.
        /// </summary>
        public const int MSG_ACS_FINGER_DENIED = 16778256; //I+CC0410    0100.0410k
        public const int MSG_ACS_FINGER_TIMEOUT = 16778257; //I+CC0411    0100.0411k
        public const int MSG_ACS_DMS_DENIED = 16778258; //I+CC0412    0100.0412k
        public const int MSG_ACS_DMS_TIMEOUT = 16778259; //I+CC0413    0100.0413k
        /// <summary>
        /// The three date checks RELEASE, END and DVB take 0x0414 to 0x0416. CARD_EXPIRED and
        /// CARD_NOT_YET_VALID, further down, are separate ids at 0x0658 and 0x0659.
        /// </summary>
        public const int MSG_ACS_CARD_RELEASE_DATE = 16778260; //I+CC0414    0100.0414k
        public const int MSG_ACS_CARD_END_DATE = 16778261; //I+CC0415    0100.0415k
        public const int MSG_ACS_CARD_DVB_DATE = 16778262; //I+CC0416    0100.0416k
        public const int MSG_ACS_WEIGHT_DENIED = 16778263; //I+CC0417    0100.0417k
        public const int MSG_ACS_ACTIVITY_DENIED = 16778264; //I+CC0418    0100.0418k
        public const int MSG_ACS_NO_SECURITY_CHK = 16778265; //I+CC0419    0100.0419k
        public const int MSG_ACS_NO_FINGERPRINT = 16778266; //I+CC041A    0100.041Ak
        public const int MSG_ACS_FINGER_ACCEPTION = 16778267; //I+CC041B    0100.041Bk
        public const int MSG_ACS_FINGER_NOACCEPTION = 16778268; //I+CC041C    0100.041Ck
        public const int MSG_ACS_CARD_REGISTERED = 16778269; //I+CC041D    0100.041Dk
        public const int MSG_ACS_PINCODE_LOCKED = 16778270; //I+CC041E    0100.041Ek
        /// <summary>
        /// Route update, start and end take 0x041F to 0x0421, followed by CARD_WRONG_ROUTE at
        /// 0x0422.
        /// </summary>
        public const int MSG_ACS_ACCESS_ROUTE_UPDATE = 16778271; //I+CC041F    0100.041Fk
        public const int MSG_ACS_ACCESS_ROUTE_START = 16778272; //I+CC0420    0100.0420k
        public const int MSG_ACS_ACCESS_ROUTE_END = 16778273; //I+CC0421    0100.0421k
        public const int MSG_ACS_CARD_WRONG_ROUTE = 16778274; //I+CC0422    0100.0422k
        public const int MSG_ACS_RESET_CONTROL = 16778275; //I+CC0423    0100.0423k
        public const int MSG_ACS_NO_PINCODE = 16778276; //I+CC0424    0100.0424k
        public const int MSG_ACS_CARD_WRONG_PARKINGAREA = 16778277; //I+CC0425    0100.0425k
        public const int MSG_ACS_CARD_PARKINGAREA_UPDATED = 16778278; //I+CC0426    0100.0426k
        public const int MSG_ACS_ORDERNO_UNKNOWN = 16778279; //I+CC0427    0100.0427k
        public const int MSG_ACS_ORDERNO_NOT_AUTHORIZED = 16778280; //I+CC0428    0100.0428k
        public const int MSG_ACS_FINGER_SENSOR_DEFECT = 16778281; //I+CC0429    0100.0429k
        public const int MSG_ACS_FINGER_LOW_SCANQUALITY = 16778282; //I+CC042A    0100.042Ak

        /// <summary>
        /// 16778497 is 0x01000501. After 0x050A the numbering jumps to 0x0510 (16778512), so no
        /// name here uses 0x050B to 0x050F.
        /// </summary>
        public const int MSG_ACS_AREA_FULL = 16778497; //I+CC0501    0100.0501k
        public const int MSG_ACS_AREA_EMPTY = 16778498; //I+CC0502    0100.0502k
        public const int MSG_ACS_AREA_NOT_EMPTY = 16778499; //I+CC0503    0100.0503k
        /// <summary>
        /// MAX_TIME_PASSED 0x0504 and its EXIT variant 0x0505 are adjacent.
        /// </summary>
        public const int MSG_ACS_MAX_TIME_PASSED = 16778500; //I+CC0504    0100.0504k
        public const int MSG_ACS_MAX_TIME_PASSED_EXIT = 16778501; //I+CC0505    0100.0505k
        public const int MSG_ACS_CANNOT_EXECUTE_INIT_ACTIVE = 16778502; //I+CC0506    0100.0506k
        public const int MSG_ACS_ERRORLOG = 16778503; //I+CC0507    0100.0507k
        /// <summary>
        /// ENTER_PARKING 0x0508 and LEAVE_PARKING 0x0509 have EPM counterparts at 0x0513 and
        /// 0x0514, each eleven higher.
        /// </summary>
        public const int MSG_ACS_ENTER_PARKING = 16778504; //I+CC0508    0100.0508k
        public const int MSG_ACS_LEAVE_PARKING = 16778505; //I+CC0509    0100.0509k
        public const int MSG_ACS_REQUEST_ACCESS = 16778506; //I+CC050A    0100.050Ak
        public const int MSG_ACS_AUTH_BUT_NOT_ADMITTED = 16778512; //I+CC0510    0100.0510k
        public const int MSG_ACS_VISITOR_TOO_LATE = 16778513; //I+CC0511    0100.0511k
        /// <summary>
        /// The EPM parking ids stay in this 0x05xx run, at 0x0512 to 0x0516, instead of starting a
        /// new run.
        /// </summary>
        public const int MSG_ACS_EPM_PARKINGAREA_UPDATED = 16778514; //I+CC0512   0100.0512k
        public const int MSG_ACS_EPM_ENTER_PARKING = 16778515; //I+CC0513    0100.0513k
        public const int MSG_ACS_EPM_LEAVE_PARKING = 16778516; //I+CC0514    0100.0514k
        public const int MSG_ACS_EPM_OVERSTAYED_PARKING = 16778517; //I+CC0515   0100.0515k
        public const int MSG_ACS_EPM_NO_PARKING_ACCOUNT = 16778518; //I+CC0516   0100.0516k

        /// <summary>
        /// 16778528 is 0x01000520 and 16778529 is 0x01000521. Despite the EMAIL prefix they carry
        /// the ACS high word 0x0100, so a test on the high word groups them with the ACS ids.
        /// </summary>
        public const int MSG_EMAIL_SERVER_TIMEOUT = 16778528; //I+CC0520
        public const int MSG_EMAIL_FAILED = 16778529; //I+CC0521


        /// <summary>
        /// 16778544 is 0x01000530. The overstay check and its result are adjacent, at 0x0530 and
        /// 0x0531.
        /// </summary>
        public const int MSG_ACS_PXP_CHECK_OVERSTAYED_PARKING = 16778544; //I+CC0530 0100.0530k
        public const int MSG_ACS_PXP_OVERSTAYED_PARKING_RESULT = 16778545; //I+CC0531 0100.0531k

        /// <summary>
        /// 16778756 is 0x01000604. The 0x06xx run starts at 0x0604 rather than 0x0601 and then has
        /// no gaps up to 0x0634 (16778804).
        /// </summary>
        public const int MSG_ACS_DLL_RCV_OK = 16778756; //I+CC0604    0100.0604k
        public const int MSG_ACS_DLL_RCV_FAILED = 16778757; //I+CC0605    0100.0605k
        public const int MSG_ACS_DIALOG_EVENT = 16778758; //I+CC0606    0100.0606k
        public const int MSG_ACS_DIALOG_EVENT_RESET = 16778759; //I+CC0607    0100.0607k
        /// <summary>
        /// DOOR_NOT_BOLTED 0x0608 comes before DOOR_BOLTED 0x0609. DOOR_SHARP at 0x060A is far from
        /// MSG_ACS_DOOR_NOT_SHARP, which is 0x001D.
        /// </summary>
        public const int MSG_ACS_DOOR_NOT_BOLTED = 16778760; //I+CC0608    0100.0608k
        public const int MSG_ACS_DOOR_BOLTED = 16778761; //I+CC0609    0100.0609k
        public const int MSG_ACS_DOOR_SHARP = 16778762; //I+CC060A    0100.060Ak
        public const int MSG_ACS_DOUBLE_ADDRESS = 16778763; //I+CC060B    0100.060Bk
        public const int MSG_ACS_INVALID_PARAM = 16778764; //I+CC060C    0100.060Ck
        public const int MSG_ACS_NO_ACCESS_OFFLINE = 16778765; //I+CC060D    0100.060Dk
        public const int MSG_ACS_ADD_CHECK_ACTIVE = 16778766; //I+CC060E    0100.060Ek
        public const int MSG_ACS_DEV_MALFUNCTION = 16778767; //I+CC060F    0100.060Fk
        public const int MSG_ACS_INVALID_ENTRY = 16778768; //I+CC0610    0100.0610k
        public const int MSG_ACS_MISSING_DEVICES = 16778769; //I+CC0611    0100.0611k
        public const int MSG_ACS_ADD_BIOCHECK_ACTIVE = 16778770; //I+CC0612    0100.0612k
        public const int MSG_ACS_HARDWARE_FAILED = 16778771; //I+CC0613    0100.0613k
        /// <summary>
        /// LAC_SIGNAL_SET 0x0614 and LAC_SIGNAL_NOTSET 0x0615 are adjacent, set first.
        /// </summary>
        public const int MSG_ACS_LAC_SIGNAL_SET = 16778772; //I+CC0614    0100.0614k
        public const int MSG_ACS_LAC_SIGNAL_NOTSET = 16778773; //I+CC0615    0100.0615k
        /// <summary>
        /// Sluice ids take 0x0616 to 0x0621 with no gaps. The later sluice mode and idle ids are at
        /// 0x069B to 0x06A0.
        /// </summary>
        public const int MSG_ACS_SLUICE_OCCUPIED = 16778774; //I+CC0616    0100.0616k
        public const int MSG_ACS_SLUICE_EMPTY = 16778775; //I+CC0617    0100.0617k
        public const int MSG_ACS_SLUICE_ALARM_INBOUND = 16778776; //I+CC0618    0100.0618k
        public const int MSG_ACS_SLUICE_ALARM_OUTBOUND = 16778777; //I+CC0619    0100.0619k
        public const int MSG_ACS_SLUICE_ABORT = 16778778; //I+CC061A    0100.061Ak
        public const int MSG_ACS_SLUICE_TIMEOUT = 16778779; //I+CC061B    0100.061Bk
        public const int MSG_ACS_SLUICE_FAILURE = 16778780; //I+CC061C    0100.061Ck
        public const int MSG_ACS_SLUICE_EMERGENCY_INSIDE = 16778781; //I+CC061D    0100.061Dk
        public const int MSG_ACS_SLUICE_EMERGENCY_OUTSIDE = 16778782; //I+CC061E    0100.061Ek
        public const int MSG_ACS_SLUICE_ACTIVE_IN = 16778783; //I+CC061F    0100.061Fk
        public const int MSG_ACS_SLUICE_ACTIVE_OUT = 16778784; //I+CC0620    0100.0620k
        public const int MSG_ACS_SLUICE_OCCUPIED_ALARM = 16778785; //I+CC0621    0100.0621k
        /// <summary>
        /// Input and output states: 0x0622 is OK, 0x0623 and 0x0624 are wiring faults, then come
        /// closed/open pairs for inputs at 0x0625/0x0626 and outputs at 0x0627/0x0628.
        /// </summary>
        public const int MSG_ACS_INPUT_OK = 16778786; //I+CC0622    0100.0622k
        public const int MSG_ACS_INPUT_SHORT_CIRCUIT = 16778787; //I+CC0623    0100.0623k
        public const int MSG_ACS_INPUT_CUT_THROUGH = 16778788; //I+CC0624    0100.0624k
        public const int MSG_ACS_INPUT_CLOSED = 16778789; //I+CC0625    0100.0625k
        public const int MSG_ACS_INPUT_OPEN = 16778790; //I+CC0626    0100.0626k
        public const int MSG_ACS_OUTPUT_CLOSED = 16778791; //I+CC0627    0100.0627k
        public const int MSG_ACS_OUTPUT_OPEN = 16778792; //I+CC0628    0100.0628k
        /// <summary>
        /// The ADD and ARMED variants mirror each other six values apart. ADD_DIP_SET is 0x0629 and
        /// ARMED_DIP_SET is 0x062F, and every later name in the two runs keeps that offset of 6,
        /// ending with the cut-through ids at 0x062E and 0x0634.
        /// </summary>
        public const int MSG_ACS_ADD_DIP_SET = 16778793; //I+CC0629    0100.0629k
        public const int MSG_ACS_ADD_DIP_NOT_SET = 16778794; //I+CC062A    0100.062Ak
        public const int MSG_ACS_ADD_DOP_SET = 16778795; //I+CC062B    0100.062Bk
        public const int MSG_ACS_ADD_DOP_NOT_SET = 16778796; //I+CC062C    0100.062Ck
        public const int MSG_ACS_ADD_DIP_SHORT_CIRCUIT = 16778797; //I+CC062D   0100.062Dk
        public const int MSG_ACS_ADD_DIP_CUT_THROUGH = 16778798; //I+CC062E    0100.062Ek
        public const int MSG_ACS_ARMED_DIP_SET = 16778799; //I+CC062F    0100.062Fk
        public const int MSG_ACS_ARMED_DIP_NOT_SET = 16778800; //I+CC0630    0100.0630k
        public const int MSG_ACS_ARMED_DOP_SET = 16778801; //I+CC0631    0100.0631k
        public const int MSG_ACS_ARMED_DOP_NOT_SET = 16778802; //I+CC0632    0100.0632k
        public const int MSG_ACS_ARMED_DIP_SHORT_CIRCUIT = 16778803; //I+CC0633   0100.0633k
        public const int MSG_ACS_ARMED_DIP_CUT_THROUGH = 16778804; //I+CC0634    0100.0634k

        /// <summary>
        /// 16778832 is 0x01000650. The OLS card results run from here to 0x065D (16778845), and the
        /// OSDPSC ids declared after the categories continue at 0x065E, so this stretch of numbers
        /// is split between two places in the source.
        /// </summary>
        public const int MSG_ACS_OLS_CARD_UPDATED = 16778832; //I+CC0650    0100.0650k
        public const int MSG_ACS_OLS_CARD_UPDATE_FAILED = 16778833; //I+CC0651    0100.0651k
        public const int MSG_ACS_OLS_CARD_DELETED = 16778834; //I+CC0652    0100.0652k
        public const int MSG_ACS_OLS_CARD_DELETE_FAILED = 16778835; //I+CC0653    0100.0653k
        public const int MSG_ACS_OLS_ACCESS_DENIED = 16778836; //I+CC0654    0100.0654k
        public const int MSG_ACS_OLS_CARD_UPTODATE = 16778837; //I+CC0655    0100.0655k
        /// <summary>
        /// OLS_BAT_LOW 0x0656 and OLS_BAT_OK 0x0657 are adjacent. The BAT_CHANGED variants near the
        /// DMS ids have different values, 0x0C000300 and 0x0C000301.
        /// </summary>
        public const int MSG_ACS_OLS_BAT_LOW = 16778838; //I+CC0656    0100.0656k
        public const int MSG_ACS_OLS_BAT_OK = 16778839; //I+CC0657    0100.0657k
        public const int MSG_ACS_CARD_EXPIRED = 16778840; //I+CC0658    0100.0658k
        public const int MSG_ACS_CARD_NOT_YET_VALID = 16778841; //I+CC0659    0100.0659k
        public const int MSG_ACS_TIME_ERROR = 16778842; //I+CC065A    0100.065Ak
        public const int MSG_ACS_EXTERNAL_DENY = 16778843; //I+CC065B    0100.065Bk
        public const int MSG_ACS_SET_CONTROL = 16778844; //I+CC065C    0100.065Ck
        public const int MSG_ACS_EXTERNAL_TIMEOUT = 16778845; //I+CC065D    0100.065Dk

        /// <summary>
        /// 16779008 is 0x01000700. The twin-system ids use only 0x0700, 0x0703, 0x0705 and 0x0706,
        /// so no name in this class uses 0x0701, 0x0702 or 0x0704.
        /// </summary>
        public const int MSG_ACS_SLAVE_IS_INIT = 16779008; //I+CC0700    0100.0700k
        public const int MSG_ACS_SLAVE_IS_NOT_INIT = 16779011; //I+CC0703    0100.0703k
        public const int MSG_ACS_SWITCH_TO_MASTER = 16779013; //I+CC0705    0100.0705k
        public const int MSG_ACS_TWIN_SYNCHRO = 16779014; //I+CC0706    0100.0706k

        /// <summary>
        /// The HSC ids take 0x01000710 to 0x01000716 with no gaps.
        /// </summary>
        public const int MSG_ACS_HSCOPEN = 16779024; //I+CC0710    0100.0710k
        public const int MSG_ACS_HSCFAILURE = 16779025; //I+CC0711    0100.0711k
        public const int MSG_ACS_HSCREJECTAMC = 16779026; //I+CC0712    0100.0712k
        public const int MSG_ACS_HSCREJECTMAC = 16779027; //I+CC0713    0100.0713k
        public const int MSG_ACS_HSCSWITCHUNSECURE = 16779028; //I+CC0714    0100.0714k
        public const int MSG_ACS_HSCSWITCHSECURE = 16779029; //I+CC0715    0100.0715k
        public const int MSG_ACS_HSCLOCKED = 16779030; //I+CC0716    0100.0716k

        /// <summary>
        /// 0x01000720 and 0x01000721, toggled on first and toggled off second.
        /// </summary>
        public const int MSG_ACS_DOOR_TOGGLED_ON = 16779040; //I+CC0720    0100.0720k
        public const int MSG_ACS_DOOR_TOGGLED_OFF = 16779041; //I+CC0721    0100.0721k

        /// <summary>
        /// 33554433 is 2 to the 25th plus 1, or 0x02000001, so the KC ids have high word 0x0200.
        /// </summary>
        public const int MSG_KC_KEYTAGTAKEN = 33554433; //I+0200001    0200.0001k
        public const int MSG_KC_KEYTAGRETURNED = 33554434; //I+0200002    0200.0002k
        public const int MSG_KC_KEYTAKENRELEASE = 33554435; //I+0200003    0200.0003k
        public const int MSG_KC_KEYTAGRETURNEDTOINCORRECTPOSITION = 33554436;//I+0200004  0200.0004k
        /// <summary>
        /// MAIN_POWER_FAILURE 0x0005 through TAMPER_SERVICE_ALERT 0x0008 are one apart, with
        /// ASSIGNMENTCHANGED at 0x0009 closing the first run.
        /// </summary>
        public const int MSG_KC_MAIN_POWER_FAILURE = 33554437; //I+0200005    0200.0005k
        public const int MSG_KC_LOW_BATTERY = 33554438; //I+0200006    0200.0006k
        public const int MSG_KC_TAMPER_ALERT = 33554439; //I+0200007    0200.0007k
        public const int MSG_KC_TAMPER_SERVICE_ALERT = 33554440; //I+0200008    0200.0008k
        public const int MSG_KC_ASSIGNMENTCHANGED = 33554441; //I+0200009    0200.0009k
        /// <summary>
        /// 33554448 is 0x02000010, seven more than the previous 33554441 (0x02000009), because low
        /// words 0x000A to 0x000F are skipped. The same skip happens after 0x0019 and after 0x0029,
        /// so from 0x0001 to 0x0039 the low words in this group only use the hex digits 0 to 9.
        /// </summary>
        public const int MSG_KC_SECONDIDENTIFICATION = 33554448; //I+0200010    0200.0010k
        public const int MSG_KC_THIRDIDENTIFICATION = 33554449; //I+0200011    0200.0011k
        public const int MSG_KC_SHUTTER_OPENED = 33554450; //I+0200012    0200.0012k
        public const int MSG_KC_SHUTTER_CLOSED = 33554451; //I+0200013    0200.0013k
        public const int MSG_KC_SHUTTER_JAMMING = 33554452; //I+0200014    0200.0014k
        public const int MSG_KC_NOKEYTRANSAKTION = 33554453; //I+0200015    0200.0015k
        public const int MSG_KC_MISUSEOFKEYPAD = 33554454; //I+0200016    0200.0016k
        public const int MSG_KC_SHUTTER_FORCED_OPEN = 33554455; //I+0200017    0200.0017k
        /// <summary>
        /// ALARM_CANCELLED 0x0018 and FAULT_CANCELLED 0x0019 are the last ids before the jump to
        /// 0x0020.
        /// </summary>
        public const int MSG_KC_ALARM_CANCELLED = 33554456; //I+0200018    0200.0018k
        public const int MSG_KC_FAULT_CANCELLED = 33554457; //I+0200019    0200.0019k
        /// <summary>
        /// The LOGGED entries come in pairs, with a PART_2 id one higher: FAULT_LOGGED
        /// 0x0020/0x0021 and MILEAGE_LOGGED 0x0022/0x0023.
        /// </summary>
        public const int MSG_KC_FAULT_LOGGED = 33554464; //I+0200020    0200.0020k
        public const int MSG_KC_FAULT_LOGGED_PART_2 = 33554465; //I+0200021    0200.0021k
        public const int MSG_KC_MILEAGE_LOGGED = 33554466;  //I+0200022   0200.0022k
        public const int MSG_KC_MILEAGE_LOGGED_PART_2 = 33554467;     //I+0200023    0200.0023k
        /// <summary>
        /// MSG_KC_F0 to MSG_KC_F7 take 0x0024 to 0x0029 and then 0x0030 and 0x0031, so F6 is
        /// 33554480, not 33554474. Getting Fn by adding n to MSG_KC_F0 gives the right value only
        /// for F0 to F5.
        /// </summary>
        public const int MSG_KC_F0 = 33554468; //I+0200024    0200.0024k
        public const int MSG_KC_F1 = 33554469; //I+0200025    0200.0025k
        public const int MSG_KC_F2 = 33554470; //I+0200026    0200.0026k
        public const int MSG_KC_F3 = 33554471; //I+0200027    0200.0027k
        public const int MSG_KC_F4 = 33554472; //I+0200028    0200.0028k
        public const int MSG_KC_F5 = 33554473; //I+0200029    0200.0029k
        public const int MSG_KC_F6 = 33554480; //I+0200030    0200.0030k
        public const int MSG_KC_F7 = 33554481; //I+0200031    0200.0031k

        /// <summary>
        /// 201327104 is 0x0C000200 and 201327105 is 0x0C000201. These two KC connection ids sit
        /// under high word 0x0C00, not 0x0200 like the other KC names, so a test on the high word
        /// does not group them with the rest of KC.
        /// </summary>
        public const int MSG_KC_CONNECTION_DOWN = 201327104;
        public const int MSG_KC_CONNECTION_OK = 201327105;

        /// <summary>
        /// The 0x0200 block resumes at 0x0034 (33554484). No name uses 0x0032 or 0x0033.
        /// </summary>
        public const int MSG_KC_RETURNED_KEY_UNLOCKED = 33554484; //I+0200034    0200.0034k
        public const int MSG_KC_UNKNOWN_KEY_RETURNED = 33554485; //I+0200035    0200.0035k
        public const int MSG_KC_RELEASE_KEY = 33554486; //I+0200036    0200.0036k
        public const int MSG_KC_KEYS_NOT_RETURNED = 33554487; //I+0200037    0200.0037k
        public const int MSG_KC_KEY_TAKEN = 33554488; //I+0200038    0200.0038k
        public const int MSG_KC_KEY_RETURNED = 33554489; //I+0200039    0200.0039k
        /// <summary>
        /// 33554490 is 0x0200003A, the next number after 0x0039. It is the only KC id in the 0x0200
        /// block whose low word uses a letter hex digit.
        /// </summary>
        public const int MSG_KC_CONNECTION_DOWN_ACCESS_DENIED = 33554490;

        /// <summary>
        /// 50331649 is 3 times 16777216 plus 1, or 0x03000001. The AS ids have no gaps up to
        /// 0x03000008.
        /// </summary>
        public const int MSG_AS_INCOMINGCONNECT = 50331649; //I+3000001    0300.0001k
        public const int MSG_AS_INCOMINGDISCONNECT = 50331650; //I+3000002    0300.0002k
        public const int MSG_AS_INCOMINGOPERATORCALL = 50331651; //I+3000003    0300.0003k
        public const int MSG_AS_INCOMINGPABXCALL = 50331652; //I+3000004    0300.0004k
        public const int MSG_AS_SAITRANSFER = 50331653; //I+3000005    0300.0005k
        public const int MSG_AS_OPTRANSFER = 50331654; //I+3000006    0300.0006k
        public const int MSG_AS_STARTRECORDING = 50331655; //I+3000007    0300.0007k
        public const int MSG_AS_STOPRECORDING = 50331656; //I+3000008    0300.0008k

        /// <summary>
        /// 67108865 is 0x04000001. The DS ids, including the one named MSG_DSA_UDIOALARM at
        /// 0x04000006, have no gaps up to 0x04000009.
        /// </summary>
        public const int MSG_DS_DEVSTATE = 67108865; //I+4000001    0400.0001k
        public const int MSG_DS_VIDEOALARM = 67108866; //I+4000002    0400.0002k
        public const int MSG_DS_INCOMINGINTERCOM = 67108867; //I+4000003    0400.0003k
        public const int MSG_DS_DEVREFSTATE = 67108868; //I+4000004    0400.0004k
        public const int MSG_DS_ACCESSCONTROLALARM = 67108869; //I+4000005    0400.0005k
        public const int MSG_DSA_UDIOALARM = 67108870; //I+4000006    0400.0006k
        public const int MSG_DS_REFREQUEST = 67108871; //I+4000007    0400.0007k
        public const int MSG_DS_INCOMINGOP = 67108872; //I+4000008    0400.0008k
        public const int MSG_DS_PATROLALARM = 67108873; //I+4000009    0400.0009k

        /// <summary>
        /// 83886081 is 0x05000001. Although this first name carries DMS_AMS, its value is in the
        /// 0x0500 block with the AMS names, and the block has no gaps up to 0x05000013 (83886099).
        /// </summary>
        public const int MSG_DMS_AMS_AREA_COUNT = 83886081; //I+5000001    0500.0001k
        public const int MSG_AMS_ADDCOMMENT = 83886082; //I+5000002    0500.0002k
        public const int MSG_AMS_DEFINEINCIDENT = 83886083; //I+5000003    0500.0003k
        public const int MSG_AMS_MESSAGE = 83886084; //I+5000004    0500.0004k
        /// <summary>
        /// BEGINPROCESSING 0x0005 and ENDPROCESSING 0x0006 are adjacent, begin first.
        /// </summary>
        public const int MSG_AMS_BEGINPROCESSING = 83886085; //I+5000005    0500.0005k
        public const int MSG_AMS_ENDPROCESSING = 83886086; //I+5000006    0500.0006k
        public const int MSG_AMS_SELECTPAT = 83886087; //I+5000007    0500.0007k
        public const int MSG_AMS_DISPLAYMAP = 83886088; //I+5000008    0500.0008k
        public const int MSG_AMS_WAIT = 83886089; //I+5000009    0500.0009k
        /// <summary>
        /// From here there is no trailing note. 83886090 is 0x0500000A, and each following name
        /// adds one.
        /// </summary>
        public const int MSG_AMS_INSERTSTAT = 83886090;
        public const int MSG_AMS_CARDINFO = 83886091;
        public const int MSG_AMS_OPENDOOR = 83886092;
        public const int MSG_AMS_STATISTICS = 83886093;
        public const int MSG_AMS_AUDIOPB = 83886094;
        public const int MSG_AMS_VIDEOPB = 83886095;
        public const int MSG_AMS_PHONE = 83886096;
        public const int MSG_AMS_CAMERA = 83886097;
        public const int MSG_AMS_LISTENIN = 83886098;
        public const int MSG_AMS_EVENTLINK = 83886099;

        /// <summary>
        /// 100663297 is 0x06000001. The CMS ids have no gaps up to 0x06000007, and HOLD 0x0004
        /// comes right before RESUMED 0x0005.
        /// </summary>
        public const int MSG_CMS_BEGINCONNECTION = 100663297; //I+6000001    0600.0001k
        public const int MSG_CMS_ENDCONNECTION = 100663298; //I+6000002    0600.0002k
        public const int MSG_CMS_DROPCONNECTION = 100663299; //I+6000003    0600.0003k
        public const int MSG_CMS_HOLD = 100663300; //I+6000004    0600.0004k
        public const int MSG_CMS_RESUMED = 100663301; //I+6000005    0600.0005k
        public const int MSG_CMS_CONFERENCE = 100663302; //I+6000006    0600.0006k
        public const int MSG_CMS_TRANSFERRED = 100663303; //I+6000007    0600.0007k

        /// <summary>
        /// 117440513 is 0x07000001. The PM ids have no gaps up to 0x07000012 (117440530), and the
        /// replication connection states further down share this high word.
        /// </summary>
        public const int MSG_PM_BEGINSTARTUP = 117440513; //I+7000001    0700.0001k
        public const int MSG_PM_COMPLETESTARTUP = 117440514; //I+7000002    0700.0002k
        public const int MSG_PM_STARTPROCESSFAILED = 117440515; //I+7000003    0700.0003k
        public const int MSG_PM_PROCESSEXIT = 117440516; //I+7000004    0700.0004k
        /// <summary>
        /// MSG_PM_START 0x0005 and MSG_PM_EXIT 0x0006 are different ids from STARTPROCESS 0x0009
        /// and PROCESSEXIT 0x0004. The names differ only in word order, and the values do not
        /// match.
        /// </summary>
        public const int MSG_PM_START = 117440517; //I+7000005    0700.0005k
        public const int MSG_PM_EXIT = 117440518; //I+7000006    0700.0006k
        public const int MSG_PM_STOPPROCESS = 117440519; //I+7000007    0700.0007k
        public const int MSG_PM_KILLPROCESS = 117440520; //I+7000008    0700.0008k
        public const int MSG_PM_STARTPROCESS = 117440521; //I+7000009    0700.0009k
        public const int MSG_PM_BEGINSHUTDOWN = 117440522;
        public const int MSG_PM_COMPLETESHUTDOWN = 117440523;
        public const int MSG_PM_SHUTDOWNERROR = 117440524;
        public const int MSG_PM_SHUTDOWNFAILED = 117440525;
        /// <summary>
        /// Startup outcomes are CANCELED 0x000E, ERROR 0x000F and FAILED 0x0010; shutdown outcomes
        /// are ERROR 0x000C and FAILED 0x000D.
        /// </summary>
        public const int MSG_PM_STARTUPCANCELED = 117440526;
        public const int MSG_PM_STARTUPERROR = 117440527;
        public const int MSG_PM_STARTUPFAILED = 117440528;
        public const int MSG_PM_STOPPROCESSFAILED = 117440529;
        public const int MSG_PM_KILLPROCESSFAILED = 117440530;

        /// <summary>
        /// 134217729 is 0x08000001. The DLGM ids run to 0x0800000B, then continue in a second run
        /// at low word 0x1001.
        /// </summary>
        public const int MSG_DLGM_STARTUP = 134217729; //I+8000001    0800.0001k
        public const int MSG_DLGM_SHUTDOWN = 134217730; //I+8000002    0800.0002k
        public const int MSG_DLGM_SELECTDLG = 134217731; //I+8000003    0800.0003k
        public const int MSG_DLGM_LOGONALERT = 134217732; //I+8000004    0800.0004k
        /// <summary>
        /// Paired actions are not adjacent here: SELECTDLG 0x0003 and DESELECTDLG 0x000A, LOGOFF
        /// 0x0005 and LOGON 0x0009, STARTAPP 0x0006 and STOPAPP 0x000B.
        /// </summary>
        public const int MSG_DLGM_LOGOFF = 134217733; //I+8000005    0800.0005k
        public const int MSG_DLGM_STARTAPP = 134217734; //I+8000006    0800.0006k
        public const int MSG_DLGM_STARTWSLOCKING = 134217735; //I+8000007    0800.0007k
        public const int MSG_DLGM_STOPWSLOCKING = 134217736; //I+8000008    0800.0008k
        public const int MSG_DLGM_LOGON = 134217737; //I+8000009    0800.0009k
        public const int MSG_DLGM_DESELECTDLG = 134217738; //I+800000A    0800.000Ak
        public const int MSG_DLGM_STOPAPP = 134217739; //I+800000B   0800.000Bk
        /// <summary>
        /// 134221825 is 134217728 + 4096 + 1, or 0x08001001. The high word stays 0x0800 and only
        /// the low word moves to 0x1001.
        /// </summary>
        public const int MSG_DLGM_APPSTART = 134221825; //I+8001001    0800.1001k
        public const int MSG_DLGM_APPEXIT = 134221826; //I+8001002    0800.1002k
        /// <summary>
        /// 2130706537 is 0x7F000069. Despite the DLGM prefix this id lies in the 0x7F00 block with
        /// the MSG_SYS_ ids, one above MSG_SYS_DSLCONNECTIONDOWN (0x7F000068).
        /// </summary>
        public const int MSG_DLGM_RESTARTCMD = 2130706537;

        /// <summary>
        /// 150994945 is 0x09000001. The RP ids have no gaps up to 0x09000005, and
        /// RESOLVED_REPL_ERROR 0x0004 directly follows REPLICATIONERROR 0x0003.
        /// </summary>
        public const int MSG_RP_REPLICATIONSTART = 150994945; //I+9000001    0900.0001k
        public const int MSG_RP_REPLICATIONSTOP = 150994946; //I+9000002    0900.0002k
        public const int MSG_RP_REPLICATIONERROR = 150994947; //I+9000003    0900.0003k
        public const int MSG_RP_RESOLVED_REPL_ERROR = 150994948; //I+9000004    0900.0004k
        public const int MSG_RP_SYNC_MSG = 150994949; //I+9000005    0900.0005k

        /// <summary>
        /// 117440600 is 0x07000058, inside the 0x0700 block shared with the PM ids. The eight
        /// replication connection states take 0x0058 to 0x005F, one apart, in the order listed.
        /// </summary>
        public const int MSG_REPLCONNECTIONSTATE_VersionMismatch = 117440600;
        public const int MSG_REPLCONNECTIONSTATE_ReplicationDisabled = 117440601;
        public const int MSG_REPLCONNECTIONSTATE_Autostart = 117440602;
        public const int MSG_REPLCONNECTIONSTATE_WaitingForConnect = 117440603;
        public const int MSG_REPLCONNECTIONSTATE_Connected = 117440604;
        public const int MSG_REPLCONNECTIONSTATE_Synchronizing = 117440605;
        public const int MSG_REPLCONNECTIONSTATE_SyncFinished = 117440606;
        public const int MSG_REPLCONNECTIONSTATE_Ready = 117440607;

        /// <summary>
        /// 167772161 is 0x0A000001, and COMMAND is 0x0A000002.
        /// </summary>
        public const int MSG_OS_CONNECTIONLIST = 167772161; //I+A000001    0A00.0001k
        public const int MSG_OS_COMMAND = 167772162; //I+A000002    0A00.0002k


        /// <summary>
        /// 184549377 is 0x0B000001. Control on and off are 0x0001/0x0002, and device assigned and
        /// deassigned are 0x0003/0x0004.
        /// </summary>
        public const int MSG_DOS_CONTROLON = 184549377; //I+B000001    0B00.0001k
        public const int MSG_DOS_CONTROLOFF = 184549378; //I+B000002    0B00.0002k
        public const int MSG_DOS_DEVICEASSIGNED = 184549379; //I+B000003    0B00.0003k
        public const int MSG_DOS_DEVICEDEASSIGNED = 184549380; //I+B000004    0B00.0004k



        /// <summary>
        /// 201326596 is 0x0C000004. These DMS names are not in numeric order: 0x0001 is
        /// MSG_DMS_CARD_LOST further down, and no name in this run uses 0x0007 or 0x000E.
        /// </summary>
        public const int MSG_DMS_CARD_NEW = 201326596; //I+C00 0004   0C00.0004k
        public const int MSG_DMS_CARD_CHANGED = 201326595; //I+C00 0003   0C00.0003k
        public const int MSG_DMS_CARD_DELETED = 201326594; //I+C00 0002   0C00.0002k
        public const int MSG_DMS_PERSON_NEW = 201326600; //I+C00 0008   0C00.0008k
        public const int MSG_DMS_PERSON_CHANGED = 201326601; //I+C00 0009    0C00.0009k
        public const int MSG_DMS_PERSON_DELETED = 201326604; //I+C00 000C    0C00.000Ck
        /// <summary>
        /// PERS_AUTH_GIVEN 0x0005 and PERS_AUTH_REMOVED 0x0006 fall between CARD_NEW 0x0004 and
        /// PERSON_NEW 0x0008.
        /// </summary>
        public const int MSG_DMS_PERS_AUTH_GIVEN = 201326597; //I+C00 0005    0C00.0005k
        public const int MSG_DMS_PERS_AUTH_REMOVED = 201326598; //I+C00 0006    0C00.0006k
        public const int MSG_DMS_CARD_LOST = 201326593; //I+C00 0001    0C00.0001k
        /// <summary>
        /// BLOCKED 0x000A, UNBLOCKED 0x000B and REBLOCKED 0x000D are listed in a different order
        /// than their values. The 0x000C between them is PERSON_DELETED.
        /// </summary>
        public const int MSG_DMS_PERSON_BLOCKED = 201326602; //I+C00 000A   0C00.000Ak
        public const int MSG_DMS_PERSON_REBLOCKED = 201326605; //I+C00 000D    0C00.000Dk
        public const int MSG_DMS_PERSON_UNBLOCKED = 201326603; //I+C00 000B    0C00.000Bk
        /// <summary>
        /// From 0x000F the ids go up by one per line to 0x001F (201326623). AUTH, TM, DM and SD
        /// each use the order changed, inserted, deleted: AUTH 0x000F to 0x0011, TM 0x0012 to
        /// 0x0014, DM 0x0015 to 0x0017, SD 0x0018 to 0x001A.
        /// </summary>
        public const int MSG_DMS_AUTH_CHANGED = 201326607; //I+C00 000F    0C00.000Fk
        public const int MSG_DMS_AUTH_INSERTED = 201326608; //I+C00 0010    0C00.0010k
        public const int MSG_DMS_AUTH_DELETED = 201326609; //I+C00 0011    0C00.0011k
        public const int MSG_DMS_TM_CHANGED = 201326610; //I+C00 0012    0C00.0012k
        public const int MSG_DMS_TM_INSERTED = 201326611; //I+C00 0013    0C00.0013k
        public const int MSG_DMS_TM_DELETED = 201326612; //I+C00 0014    0C00.0014k
        public const int MSG_DMS_DM_CHANGED = 201326613; //I+C00 0015    0C00.0015k
        public const int MSG_DMS_DM_INSERTED = 201326614; //I+C00 0016    0C00.0016k
        public const int MSG_DMS_DM_DELETED = 201326615; //I+C00 0017    0C00.0017k
        public const int MSG_DMS_SD_CHANGED = 201326616; //I+C00 0018    0C00.0018k
        public const int MSG_DMS_SD_INSERTED = 201326617; //I+C00 0019    0C00.0019k
        public const int MSG_DMS_SD_DELETED = 201326618; //I+C00 001A    0C00.001Ak
        public const int MSG_DMS_PERSON_ASSIGNED_TO_USER = 201326619; //I+C00 001B   0C00.001Bk
        public const int MSG_DMS_PERSON_REMOVED_FROM_USER = 201326620; //I+C00 001C  0C00.001Ck
        public const int MSG_DMS_AREA_NEW = 201326621; //I+C00 001D    0C00.001Dk
        public const int MSG_DMS_AREA_CHANGED = 201326622; //I+C00 001E    0C00.001Ek
        public const int MSG_DMS_AREA_DELETED = 201326623; //I+C00 001F    0C00.001Fk
        /// <summary>
        /// 16779651 is 16777216 + 2435, or 0x01000983. Despite the DMS prefix, these three lie in
        /// the ACS 0x0100 block, right after MSG_ACS_GMA_STILL_ACTIVATED (0x01000982).
        /// </summary>
        public const int MSG_DMS_IPPANEL_DELETED = 16779651;
        public const int MSG_DMS_IPPANELPOINT_DELETED = 16779652;
        public const int MSG_DMS_IPPANELAREA_DELETED = 16779653;
        /// <summary>
        /// Unprefixed names with exactly the same three values as the MSG_DMS_IPPANEL names above.
        /// A value compares equal under either name, and the two names cannot both be case labels
        /// in one switch.
        /// </summary>
        public const int DMS_IPPANEL_DELETED = 16779651;
        public const int DMS_IPPANELPOINT_DELETED = 16779652;
        public const int DMS_IPPANELAREA_DELETED = 16779653;

        /// <summary>
        /// 201326848 is 0x0C000100, so KMAN shares high word 0x0C00 with DMS and uses low words
        /// 0x0100 to 0x010A.
        /// </summary>
        public const int MSG_KMAN_IDENT_CHECKED = 201326848; //I+C000100   0C00.0100k
        public const int MSG_KMAN_KEY_ASSIGN = 201326849; //I+C000101    0C00.0101k
        public const int MSG_KMAN_KEY_REMOVE = 201326850; //I+C000102    0C00.0102k
        public const int MSG_KMAN_SET_AREACLASS = 201326851; //I+C000103    0C00.0103k
        public const int MSG_KMAN_VISITOR_CARD = 201326852; //I+C000104    0C00.0104k
        public const int MSG_KMAN_SURROGATE_CARD = 201326853; //I+C000105    0C00.0105k
        public const int MSG_KMAN_CARD_RETURN = 201326854; //I+C000106    0C00.0106k
        public const int MSG_KMAN_CHECK_REQUIRED = 201326855; //I+C000107    0C00.0107k
        public const int MSG_KMAN_IDENT_REJECTED = 201326856; //I+C000108    0C00.0108k
        public const int MSG_KMAN_IDENT_TIMEOUT = 201326857; //I+C000109    0C00.0109k
        public const int MSG_KMAN_INFO_REQUIRED = 201326858; //I+C00010A    0C00.010Ak
        /// <summary>
        /// The key handling ids restart at low word 0x0110 after 0x010A, leaving 0x010B to 0x010F
        /// unused, and run to ADMISSION at 0x0115.
        /// </summary>
        public const int MSG_KMAN_KEY_TAKEOUT = 201326864; //I+C000110    0C00.0110k
        public const int MSG_KMAN_KEY_RETURN = 201326865; //I+C000111    0C00.0111k
        public const int MSG_KMAN_WRONG_KEY = 201326866; //I+C000112    0C00.0112k
        public const int MSG_KMAN_INVALID_KEY = 201326867; //I+C000113    0C00.0113k
        public const int MSG_KMAN_KEY_UNAUTH = 201326868; //I+C000114    0C00.0114k
        public const int MSG_KMAN_ADMISSION = 201326869; //I+C000115    0C00.0115k

        /// <summary>
        /// 201326870 is 0x0C000116, directly after MSG_KMAN_ADMISSION (0x0C000115). CLIENT, DEVICE
        /// and COMPANY each take NEW, CHANGED, DELETED one apart, in three back-to-back triples
        /// from 0x0116 to 0x011E.
        /// </summary>
        public const int MSG_DMS_CLIENT_NEW = 201326870; //I+C000116 0C00.0116k
        public const int MSG_DMS_CLIENT_CHANGED = 201326871; //I+C000117  0C00.0117k
        public const int MSG_DMS_CLIENT_DELETED = 201326872; //I+C000118 0C00.0118k
        public const int MSG_DMS_DEVICE_NEW = 201326873; //I+C000119   0C00.0119k
        public const int MSG_DMS_DEVICE_CHANGED = 201326874; //I+C00011A   0C00.011Ak
        public const int MSG_DMS_DEVICE_DELETED = 201326875; //I+C00011B  0C00.011Bk
        public const int MSG_DMS_COMPANY_NEW = 201326876; //I+C00011C  0C00.011Ck
        public const int MSG_DMS_COMPANY_CHANGED = 201326877; //I+C00011D  0C00.011Dk
        public const int MSG_DMS_COMPANY_DELETED = 201326878; //I+C00011E  0C00.011Ek
        /// <summary>
        /// 201326879 is 0x0C00011F. MSG_ACS_OSDPSC_CHANGEPREVENTED, further down, is 0x01000666, a
        /// different number.
        /// </summary>
        public const int MSG_DMS_OSDPSC_CHANGEPREVENTED = 201326879; //I+C00011F  0C00.011Fk


        /// <summary>
        /// 201327360 is 0x0C000300 and 201327361 is 0x0C000301. Although the names mention ACS and
        /// OLS, these sit under high word 0x0C00, not with the 0x0100 ACS ids.
        /// </summary>
        public const int MSG_ACS_OLS_BAT_CHANGED_LOW = 201327360;
        public const int MSG_ACS_OLS_BAT_CHANGED_OK = 201327361;
        /// <summary>
        /// 201327376 is 0x0C000310, and its NOT_SHARP partner below is 0x0C000311.
        /// </summary>
        public const int MSG_OPC_ACS_DOOR_SHARP_DIP = 201327376;

        public const int MSG_OPC_ACS_DOOR_NOT_SHARP_DIP = 201327377;

        /// <summary>
        /// 218103809 is 0x0D000001. Import ids use 0x0001 to 0x0004 and export ids the matching
        /// 0x0005 to 0x0008, so each export id is its import counterpart plus 4; for example
        /// IMPORT_END 218103810 + 4 = EXPORT_END 218103814.
        /// </summary>
        public const int MSG_IMP_IMPORT_START = 218103809; //I+D00 0001   0D00.0001k
        public const int MSG_IMP_IMPORT_END = 218103810; //I+D00 0002   0D00.0002k
        public const int MSG_IMP_IMPORT_ABORT = 218103811; //I+D00 0003   0D00.0003k
        public const int MSG_IMP_IMPORT_DELAY = 218103812; //I+D00 0004   0D00.0004k
        public const int MSG_IMP_EXPORT_START = 218103813; //I+D00 0005   0D00.0005k
        public const int MSG_IMP_EXPORT_END = 218103814; //I+D00 0006   0D00.0006k
        public const int MSG_IMP_EXPORT_ABORT = 218103815; //I+D00 0007   0D00.0007k
        public const int MSG_IMP_EXPORT_DELAY = 218103816; //I+D00 0008   0D00.0008k

        /// <summary>
        /// 0x0D000010 to 0x0D000012 share the 0x0D00 high word with the import and export ids,
        /// after a gap over 0x0009 to 0x000F.
        /// </summary>
        public const int MSG_API_LOGON_OKAY = 218103824; //I+D00 0010   0D00.0010k
        public const int MSG_API_LOGON_FAILED = 218103825; //I+D00 0011   0D00.0011k
        public const int MSG_API_LOGOFF = 218103826; //I+D00 0012   0D00.0012k


        /// <summary>
        /// Written as hex literals: 0x10000001 is 268435457 in decimal, group 0x1000. The
        /// lower-case 0x1000000a on the deleted entry means the same to C# as 0x1000000A.
        /// </summary>
        public const int MSG_GTM_PATROLSCHEDULED = 0x10000001;    // I+10000001  1000.0001k
        public const int MSG_GTM_PATROLNEXTREADER = 0x10000002;    // I+10000002  1000.0002k
        public const int MSG_GTM_PATROLEND = 0x10000003;    // I+10000003  1000.0003k
        /// <summary>
        /// ALARMOFFLINE 0x0004 and ALARMONLINE 0x0005 are adjacent, offline first.
        /// </summary>
        public const int MSG_GTM_PATROLALARMOFFLINE = 0x10000004;    // I+10000004  1000.0004k
        public const int MSG_GTM_PATROLALARMONLINE = 0x10000005;    // I+10000005  1000.0005k
        public const int MSG_GTM_PATROLWRONGSEQUENCE = 0x10000006;    // I+10000006  1000.0006k
        public const int MSG_GTM_PATROLDELAY = 0x10000007;    // I+10000007  1000.0007k
        public const int MSG_GTM_PATROLSTART = 0x10000008;    // I+10000008  1000.0008k
        public const int MSG_GTM_PATROLCONTINUED = 0x10000009;    // I+10000009  1000.0009k
        public const int MSG_GTM_PATROLDELETED = 0x1000000a;     // I+1000000A   1000.000Ak
        public const int MSG_GTM_PATROL_START_TOO_EARLY = 0x1000000B;  // I+1000000B  1000.000Bk
        public const int MSG_GTM_PATROL_NO_START_IN_TIME = 0x1000000C;  // I+1000000C  1000.000Ck
        public const int MSG_GTM_PATROL_START_TOO_LATE = 0x1000000D;  // I+1000000D  1000.000Dk

        /// <summary>
        /// 0x40010011 is 1073807377. Unlike the other groups, the ABG ids use 0x4001 as the high
        /// word and start their low word at 0x0011, running to 0x0017.
        /// </summary>
        public const int MSG_ABG_INPOL_REQUEST = 0x40010011;
        public const int MSG_ABG_IRIS_REQUEST = 0x40010012;
        public const int MSG_ABG_INPOL_ANSWER = 0x40010013;
        public const int MSG_ABG_IRIS_ANSWER = 0x40010014;
        public const int MSG_ABG_SHUTDOWN = 0x40010015;
        public const int MSG_ABG_PASSPORT_FAIL = 0x40010016;
        public const int MSG_ABG_IRIS_STATUS = 0x40010017;




        /// <summary>
        /// 0x50000000 is 1342177280. This group starts its low word at 0x0000, so EXITAUTHORIZED is
        /// the group base itself, and the list goes up by one to 0x50000078.
        /// </summary>
        public const int MSG_PAC_MSG_EXITAUTHORIZED = 0x50000000;
        public const int MSG_PAC_MSG_ENTRYAUTHORIZED = 0x50000001;
        public const int MSG_PAC_MSG_ACCESSAUTHORIZED = 0x50000002;
        public const int MSG_PAC_MSG_FREEEXIT = 0x50000003;
        /// <summary>
        /// EMERGENCYOVERWRITEON 0x04 and OFF 0x05 are adjacent, but the on/off order is not the
        /// same across this group: PANELEDITOROFF 0x18 comes before PANELEDITORON 0x19, and
        /// EDITOROFF 0x2E before EDITORON 0x2F.
        /// </summary>
        public const int MSG_PAC_MSG_EMERGENCYOVERWRITEON = 0x50000004;
        public const int MSG_PAC_MSG_EMERGENCYOVERWRITEOFF = 0x50000005;
        public const int MSG_PAC_MSG_REQUESTTOEXIT = 0x50000006;
        public const int MSG_PAC_MSG_REQUESTFORENTRY = 0x50000007;
        public const int MSG_PAC_MSG_UNAUTHERIZEDACCESS = 0x50000008;
        public const int MSG_PAC_MSG_NOACCESSBYLEVEL = 0x50000009;
        public const int MSG_PAC_MSG_NOACCESSLOCKEDOUT = 0x5000000a;
        public const int MSG_PAC_MSG_NOACCESSBYTIMEPROFILE = 0x5000000b;
        public const int MSG_PAC_MSG_NOENTRYBYPASSBACK = 0x5000000c;
        public const int MSG_PAC_MSG_NOACCESSBYHOLIDAY = 0x5000000d;
        public const int MSG_PAC_MSG_DOORLEFTOPEN = 0x5000000e;
        public const int MSG_PAC_MSG_DOORCLOSED = 0x5000000f;
        public const int MSG_PAC_MSG_ANTITAMPERALARM = 0x50000010;
        public const int MSG_PAC_MSG_ALARMCLEARED = 0x50000011;
        public const int MSG_PAC_MSG_OVERRIDEALARM = 0x50000012;
        public const int MSG_PAC_MSG_OVERRIDEALARMRESET = 0x50000013;
        /// <summary>
        /// MANUALLOCK 0x14, MANUALUNLOCK 0x15, AUTOMATICLOCK 0x16, AUTOMATICUNLOCK 0x17: lock
        /// before unlock, manual before automatic.
        /// </summary>
        public const int MSG_PAC_MSG_MANUALLOCK = 0x50000014;
        public const int MSG_PAC_MSG_MANUALUNLOCK = 0x50000015;
        public const int MSG_PAC_MSG_AUTOMATICLOCK = 0x50000016;
        public const int MSG_PAC_MSG_AUTOMATICUNLOCK = 0x50000017;
        public const int MSG_PAC_MSG_PANELEDITOROFF = 0x50000018;
        public const int MSG_PAC_MSG_PANELEDITORON = 0x50000019;
        public const int MSG_PAC_MSG_ALARMZONEACTIVE = 0x5000001a;
        public const int MSG_PAC_MSG_ZONERESTOREDANDREARMED = 0x5000001b;
        public const int MSG_PAC_MSG_AUTOZONEDISABLE = 0x5000001c;
        public const int MSG_PAC_MSG_AUTOZONEENABLE = 0x5000001d;
        public const int MSG_PAC_MSG_LOCALALARMACCEPTED = 0x5000001e;
        public const int MSG_PAC_MSG_NOACCESSBYVISITTIME = 0x5000001f;
        public const int MSG_PAC_MSG_NOACCESSUNKNOWNID = 0x50000020;
        public const int MSG_PAC_MSG_MANUALZONEDISABLE = 0x50000021;
        public const int MSG_PAC_MSG_MANUALZONEENABLE = 0x50000022;
        public const int MSG_PAC_MSG_ALARMACKNOWLEDGED = 0x50000023;
        public const int MSG_PAC_MSG_OVERRIDEALARMACCEPTED = 0x50000024;
        public const int MSG_PAC_MSG_RTEBUTTONHELDDOWN = 0x50000025;
        public const int MSG_PAC_MSG_NOACCESSREPEATEDUSE = 0x50000026;
        public const int MSG_PAC_MSG_PINREADERDURESS = 0x50000027;
        public const int MSG_PAC_MSG_DURESSALARMACCEPTED = 0x50000028;
        public const int MSG_PAC_MSG_LOCALDURESSALARMACCEPTED = 0x50000029;
        public const int MSG_PAC_MSG_DOORBOLTED = 0x5000002a;
        public const int MSG_PAC_MSG_REMOTERTE = 0x5000002b;
        public const int MSG_PAC_MSG_NOEXITBYPASSBACK = 0x5000002c;
        public const int MSG_PAC_MSG_EXITOUTOFHOURS = 0x5000002d;
        public const int MSG_PAC_MSG_EDITOROFF = 0x5000002e;
        public const int MSG_PAC_MSG_EDITORON = 0x5000002f;
        public const int MSG_PAC_MSG_POWEROFF = 0x50000030;
        public const int MSG_PAC_MSG_POWERON = 0x50000031;
        public const int MSG_PAC_MSG_SYSTEMRESET = 0x50000032;
        public const int MSG_PAC_MSG_SYSTEMRECOVERY = 0x50000033;
        public const int MSG_PAC_MSG_DATACORRUPTION = 0x50000034;
        public const int MSG_PAC_MSG_INCORRECTPINENTRY = 0x50000035;
        public const int MSG_PAC_MSG_MANUALRELAYRESET = 0x50000036;
        public const int MSG_PAC_MSG_MANUALRELAYSET = 0x50000037;
        public const int MSG_PAC_MSG_AUTORELAYRESET = 0x50000038;
        public const int MSG_PAC_MSG_AUTORELAYSET = 0x50000039;
        public const int MSG_PAC_MSG_ZONETAMPERALARM = 0x5000003a;
        public const int MSG_PAC_MSG_ZONETROUBLEALARM = 0x5000003b;
        public const int MSG_PAC_MSG_ZONERESTOREDANDDISARMED = 0x5000003c;
        public const int MSG_PAC_MSG_ZONETAMPERACCEPTED = 0x5000003d;
        public const int MSG_PAC_MSG_ZONETROUBLEACCEPTED = 0x5000003e;
        public const int MSG_PAC_MSG_ZONETAMPERCLEARED = 0x5000003f;
        public const int MSG_PAC_MSG_ZONETROUBLECLEARED = 0x50000040;
        /// <summary>
        /// The comms session, line and error ids run from 0x41 to 0x4F with no gaps.
        /// </summary>
        public const int MSG_PAC_MSG_COMMSSESSIONSTART = 0x50000041;
        public const int MSG_PAC_MSG_COMMSSESSIONEND = 0x50000042;
        public const int MSG_PAC_MSG_REDIALING = 0x50000043;
        public const int MSG_PAC_MSG_LINEUNOBTAINABLE = 0x50000044;
        public const int MSG_PAC_MSG_COMMSSESSIONTIMEOUT = 0x50000045;
        public const int MSG_PAC_MSG_COMMSSESSIONABORTED = 0x50000046;
        public const int MSG_PAC_MSG_DCNOTRESPONDING = 0x50000047;
        public const int MSG_PAC_MSG_MODEMNOTCONNECTED = 0x50000048;
        public const int MSG_PAC_MSG_COMMSERRORTYPE1 = 0x50000049;
        public const int MSG_PAC_MSG_COMMSERRORTYPE2 = 0x5000004a;
        public const int MSG_PAC_MSG_COMMSERRORTYPE3 = 0x5000004b;
        public const int MSG_PAC_MSG_COMMSRESTORED = 0x5000004c;
        public const int MSG_PAC_MSG_COMMSUNSTABLE = 0x5000004d;
        public const int MSG_PAC_MSG_COMMSVIOLATION = 0x5000004e;
        public const int MSG_PAC_MSG_DIALBACKFAILURE = 0x5000004f;
        /// <summary>
        /// HEALTHLIMIT and ABSCONDENCE expiry ids are 0x50 and 0x51, and their restore ids are 0x52
        /// and 0x53, so each restore is its expiry plus 2.
        /// </summary>
        public const int MSG_PAC_MSG_HEALTHLIMITEXPIRED = 0x50000050;
        public const int MSG_PAC_MSG_ABSCONDENCEEXPIRED = 0x50000051;
        public const int MSG_PAC_MSG_HEALTHLIMITRESTORED = 0x50000052;
        public const int MSG_PAC_MSG_ABSCONDENCERESTORED = 0x50000053;
        public const int MSG_PAC_MSG_OPERATORFAILEDLOGIN = 0x50000054;
        public const int MSG_PAC_MSG_LOCKONAUTHORIZED = 0x50000055;
        public const int MSG_PAC_MSG_LOCKOFFAUTHORIZED = 0x50000056;
        public const int MSG_PAC_MSG_DIALBACKFAILUREATCNC = 0x50000057;
        public const int MSG_PAC_MSG_NOACCESSALARMARMED = 0x50000058;
        public const int MSG_PAC_MSG_ALARMPERIMETERARMED = 0x50000059;
        public const int MSG_PAC_MSG_ALARMFULLARMED = 0x5000005a;
        public const int MSG_PAC_MSG_ALARMDISARMED = 0x5000005b;
        public const int MSG_PAC_MSG_MANUALRELAYMOMENTARY = 0x5000005c;
        public const int MSG_PAC_MSG_UNKNOWNIDCODE = 0x5000005d;
        public const int MSG_PAC_MSG_EXTERNALINHIBITON = 0x5000005e;
        public const int MSG_PAC_MSG_EXTERNALINHIBITOFF = 0x5000005f;
        public const int MSG_PAC_MSG_AUTOMATICINHIBITON = 0x50000060;
        public const int MSG_PAC_MSG_AUTOMATICINHIBITOFF = 0x50000061;
        public const int MSG_PAC_MSG_PANELMANUALARM = 0x50000062;
        public const int MSG_PAC_MSG_PANELMANUALDISARM = 0x50000063;
        /// <summary>
        /// Area arming outcomes: ARMED 0x64, FORCEARMED 0x65, BYPASSARMED 0x66, ARMINGFAILED 0x67,
        /// DISARMED 0x68, DISARMINGFAILED 0x69.
        /// </summary>
        public const int MSG_PAC_MSG_AREAARMED = 0x50000064;
        public const int MSG_PAC_MSG_AREAFORCEARMED = 0x50000065;
        public const int MSG_PAC_MSG_AREABYPASSARMED = 0x50000066;
        public const int MSG_PAC_MSG_AREAARMINGFAILED = 0x50000067;
        public const int MSG_PAC_MSG_AREADISARMED = 0x50000068;
        public const int MSG_PAC_MSG_AREADISARMINGFAILED = 0x50000069;
        /// <summary>
        /// Arming requests are not contiguous: local arm and disarm are 0x6A and 0x6B, remote arm
        /// is 0x6C, the lock power pair takes 0x6D and 0x6E, and remote disarm is 0x6F.
        /// </summary>
        public const int MSG_PAC_MSG_LOCALARMINGREQUEST = 0x5000006a;
        public const int MSG_PAC_MSG_LOCALDISARMINGREQUEST = 0x5000006b;
        public const int MSG_PAC_MSG_REMOTEARMINGREQUEST = 0x5000006c;
        public const int MSG_PAC_MSG_LOCKPOWEROVERLOAD = 0x5000006d;
        public const int MSG_PAC_MSG_LOCKPOWERNORMAL = 0x5000006e;
        public const int MSG_PAC_MSG_REMOTEDISARMINGREQUEST = 0x5000006f;
        public const int MSG_PAC_MSG_ALARMFROMPANEL = 0x50000070;
        public const int MSG_PAC_MSG_ALARMCLEARFROMPANEL = 0x50000071;
        public const int MSG_PAC_MSG_ALARMPANELCOMMSLOST = 0x50000072;
        public const int MSG_PAC_MSG_ALARMPANELCOMMSRESTORED = 0x50000073;
        public const int MSG_PAC_MSG_EXTERNALALARM = 0x50000074;
        public const int MSG_PAC_MSG_EXTERNALALARMCLEAR = 0x50000075;
        public const int MSG_PAC_MSG_SOMEAREASARMED = 0x50000076;
        public const int MSG_PAC_MSG_ALLAREASARMED = 0x50000077;
        public const int MSG_PAC_MSG_ALLAREASDISARMED = 0x50000078;
        /// <summary>
        /// The numbering jumps from 0x50000078 to 0x500000D3, leaving 0x79 to 0xD2 unassigned in
        /// this class. The passback, area programming and guard tour ids then run with no gaps from
        /// 0xD3 to 0xDA.
        /// </summary>
        public const int MSG_PAC_MSG_PASSBACKPROTECTOFF = 0x500000D3;
        public const int MSG_PAC_MSG_PASSBACKPROTECTON = 0x500000D4;
        public const int MSG_PAC_MSG_PASSBACKAMNESTY = 0x500000D5;
        public const int MSG_PAC_MSG_AREAPROGRAMMEDIN = 0x500000D6;
        public const int MSG_PAC_MSG_AREAPROGRAMMEDOUT = 0x500000D7;
        public const int MSG_PAC_MSG_GUARDTOURENDED = 0x500000D8;
        public const int MSG_PAC_MSG_GUARDTOURWRONGORDER = 0x500000D9;
        public const int MSG_PAC_MSG_GUARDTOURLATEARRIVAL = 0x500000DA;
        /// <summary>
        /// Low words 0x1001/0x1002 and 0x2001/0x2002 place the server and site online/offline pairs
        /// in separate sub-ranges of the 0x5000 group, online first in each pair.
        /// </summary>
        public const int MSG_PAC_MSG_LASERVERONLINE = 0x50001001;
        public const int MSG_PAC_MSG_LASERVEROFFLINE = 0x50001002;
        public const int MSG_PAC_MSG_SITEONLINE = 0x50002001;
        public const int MSG_PAC_MSG_SITEOFFLINE = 0x50002002;

        /// <summary>
        /// 0x7D000001 to 0x7D000003, three TA ids with no gaps.
        /// </summary>
        public const int MSG_TA_COMMON = 0x7D000001;
        public const int MSG_TA_ERROR = 0x7D000002;
        public const int MSG_TA_PERSON = 0x7D000003;


        /// <summary>
        /// The DB ids start at 0x7E000001 and skip 0x7E000009 to 0x7E00000C, so MSG_DB_INSERTFAILED
        /// is 0x7E00000D.
        /// </summary>
        public const int MSG_DB_BEGINTRANSACTION = 0x7E000001;
        public const int MSG_DB_INSERT = 0x7E000002;
        public const int MSG_DB_UPDATE = 0x7E000003;
        public const int MSG_DB_DELETE = 0x7E000004;
        /// <summary>
        /// ENDTRANSACTION 0x05 and ABORTTRANSACTION 0x06 follow the insert, update and delete ids.
        /// They are separate numbers from MSG_ENDTRANSACTION (4016).
        /// </summary>
        public const int MSG_DB_ENDTRANSACTION = 0x7E000005;
        public const int MSG_DB_ABORTTRANSACTION = 0x7E000006;
        public const int MSG_DB_BEFOREUPDATEGENERIC = 0x7E000007;
        public const int MSG_DB_BEFOREUPDATE = 0x7E000008;
        /// <summary>
        /// The failed variants of insert, update and delete are 0x0D, 0x0E and 0x0F: the plain ids
        /// 0x02, 0x03 and 0x04 plus 0x0B each.
        /// </summary>
        public const int MSG_DB_INSERTFAILED = 0x7E00000D;
        public const int MSG_DB_UPDATEFAILED = 0x7E00000E;
        public const int MSG_DB_DELETEFAILED = 0x7E00000F;
        /// <summary>
        /// The generic success and failure pairs are not laid out the same way. DELETEGENERIC 0x10
        /// and INSERTGENERIC 0x12 are each followed by their failure id, while UPDATEGENERICFAILED
        /// 0x14 comes before UPDATEGENERIC 0x15.
        /// </summary>
        public const int MSG_DB_DELETEGENERIC = 0x7E000010;
        public const int MSG_DB_DELETEGENERICFAILED = 0x7E000011;
        public const int MSG_DB_INSERTGENERIC = 0x7E000012;
        public const int MSG_DB_INSERTGENERICFAILED = 0x7E000013;
        public const int MSG_DB_UPDATEGENERICFAILED = 0x7E000014;
        public const int MSG_DB_UPDATEGENERIC = 0x7E000015;
        /// <summary>
        /// The MARKDELETE ids 0x16 to 0x19 go in the order success, failure, generic, generic
        /// failure.
        /// </summary>
        public const int MSG_DB_MARKDELETE = 0x7E000016;
        public const int MSG_DB_MARKDELETEFAILED = 0x7E000017;
        public const int MSG_DB_MARKDELETEGENERIC = 0x7E000018;
        public const int MSG_DB_MARKDELETEGENERICFAILED = 0x7E000019;

        /// <summary>
        /// 0x7F000001 is 2130706433. 0x7F is the highest top byte a positive int can hold. An id
        /// with a top byte of 0x80 or more would not compile as a const int without an unchecked
        /// cast, because the hex literal would be typed uint.
        /// </summary>
        public const int MSG_SYS_CONNECTIONSTATE = 0x7F000001;
        public const int MSG_SYS_DEVSTATEUPDATE = 0x7F000002;
        public const int MSG_SYS_TIMESYNC = 0x7F000003;
        public const int MSG_SYS_COMPLETESYSTEMSHUTDOWN = 0x7F000004;
        public const int MSG_SYS_UPDATEPARAMETER = 0x7F000005;
        public const int MSG_SYS_INSERTPARAMETER = 0x7F000006;
        public const int MSG_SYS_DELETEPARAMETER = 0x7F000007;
        public const int MSG_SYS_AUTHORIZATIONCHANGE = 0x7F000008;
        public const int MSG_SYS_APUICURRENTMESSAGE = 0x7F000009; //I+F000009
        /// <summary>
        /// CONNECTED 0x0A and DISCONNECTED 0x0B are adjacent, and SERVERREADY follows at 0x0C.
        /// </summary>
        public const int MSG_SYS_CONNECTED = 0x7F00000A;
        public const int MSG_SYS_DISCONNECTED = 0x7F00000B;
        public const int MSG_SYS_SERVERREADY = 0x7F00000C;
        public const int MSG_SYS_PHONE = 0x7F00000D;
        public const int MSG_SYS_OP = 0x7F00000E;
        public const int MSG_SYS_DEFECT = 0x7F00000F;
        public const int MSG_SYS_NOAM = 0x7F000010;
        /// <summary>
        /// VOLTAGEDOWN is 0x11, while VOLTAGEUP, declared further down, is 0x13. No name uses 0x12.
        /// </summary>
        public const int MSG_SYS_VOLTAGEDOWN = 0x7F000011;
        /// <summary>
        /// The WS state ids take 0x70 to 0x75, the highest values in the class. They appear in the
        /// source before lower SYS ids such as VOLTAGEUP 0x13, so line order in this block does not
        /// follow numeric order.
        /// </summary>
        public const int MSG_WS_INACTIVE = 0x7F000070;
        public const int MSG_WS_INACTIVE_LOCKED = 0x7F000071;
        public const int MSG_WS_INACTIVE_LOCKED_A = 0x7F000072;
        public const int MSG_WS_ACTIVE = 0x7F000073;
        public const int MSG_WS_ACTIVE_LOCKED = 0x7F000074;
        public const int MSG_WS_ACTIVE_LOCKED_A = 0x7F000075;

        /// <summary>
        /// After 0x13 the SYS ids are sparse: 0x44, 0x47, 0x48, 0x5E, then 0x63 to 0x68, with the
        /// DLGM restart command at 0x69.
        /// </summary>
        public const int MSG_SYS_VOLTAGEUP = 0x7F000013;
        public const int MSG_SYS_DISKNORMAL = 0x7F000044;
        public const int MSG_SYS_SHUTDOWN = 0x7F000047;
        public const int MSG_SYS_ABORTSHUTDOWN = 0x7F000048;
        public const int MSG_SYS_APUIPATROLREADER = 0x7F00005E;
        public const int MSG_SYS_WRONGPINCODELOCKED = 0x7F000063;
        public const int MSG_SYS_BLACKLISTCARD = 0x7F000064;
        public const int MSG_SYS_WSNOTIFYMSG = 0x7F000065;
        /// <summary>
        /// DISKNEARLYFULL 0x66 and DISKFULL 0x67 are adjacent, while DISKNORMAL is much lower, at
        /// 0x44.
        /// </summary>
        public const int MSG_SYS_DISKNEARLYFULL = 0x7F000066;
        public const int MSG_SYS_DISKFULL = 0x7F000067;
        public const int MSG_SYS_DSLCONNECTIONDOWN = 0x7F000068;

        /// <summary>
        /// 0x00002000 is 8192. Together with the decimal ids from 1000 to 4019, these persistence
        /// ids are the only message values with a zero high word, and they run from 8192 to 8195.
        /// </summary>
        public const int MSG_PERSISTANCE_BACKUP_SUCCEEDED = 0x00002000;
        public const int MSG_PERSISTANCE_BACKUP_FAILED = 0x00002001;
        public const int MSG_PERSISTANCE_RESTORE_SUCCEEDED = 0x00002002;
        public const int MSG_PERSISTANCE_RESTORE_FAILED = 0x00002003;


        /// <summary>
        /// 0x01000970 is 16779632, back in the ACS 0x0100 block. The no-access, RV and skip-command
        /// ids take 0x0970 to 0x0976.
        /// </summary>
        public const int MSG_ACS_NO_ACCESS_READER_MANUAL_MODE = 0x01000970;
        public const int MSG_ACS_NO_ACCESS_DOOR_NOT_DEFINED = 0x01000971;
        public const int MSG_ACS_NO_ACCESS_ARMED = 0x01000972;
        public const int MSG_ACS_RV_CODENO_MISMATCH = 0x01000973;
        public const int MSG_ACS_RV_ADD_CODENO_TIMEOUT = 0x01000974;
        public const int MSG_ACS_RV_ADD_REMOTE_TIMEOUT = 0x01000975;
        public const int MSG_ACS_SKIPCMD_DEVCFG_INCOMPLETE = 0x01000976;



        /// <summary>
        /// 0x01000980 to 0x01000982. The three DMS IPPANEL ids (0x0983 to 0x0985) and the ACS ids
        /// from 0x0986 continue this numbering.
        /// </summary>
        public const int MSG_ACS_GMA_NOT_READY = 0x01000980;
        public const int MSG_ACS_GMA_NOT_ACTIVATED = 0x01000981;
        public const int MSG_ACS_GMA_STILL_ACTIVATED = 0x01000982;

        /// <summary>
        /// 0x01000900 to 0x0100090D. CHANGED, FAIL and DISABLED take 0x01, 0x05 and 0x06 for IO and
        /// 0x07, 0x08 and 0x09 for card, while the operator and NOT_CHANGED variants fill 0x0A to
        /// 0x0D.
        /// </summary>
        public const int MSG_ACS_SECURITY_LEVEL_LOW = 0x01000900;
        public const int MSG_ACS_ALARMLEV_CHANGED_BY_IO = 0x01000901;
        public const int MSG_ACS_SETPROFILE_STARTED = 0x01000902;
        public const int MSG_ACS_SETPROFILE_STOPPED = 0x01000903;
        public const int MSG_ACS_SETPROFILE_FAILED = 0x01000904;
        public const int MSG_ACS_ALARMLEV_CHANGE_FAIL_IO = 0x01000905;
        public const int MSG_ACS_ALARMLEV_CHANGE_DISABLED_IO = 0x01000906;
        public const int MSG_ACS_ALARMLEV_CHANGED_BY_CARD = 0x01000907;
        public const int MSG_ACS_ALARMLEV_CHANGE_FAIL_CARD = 0x01000908;
        public const int MSG_ACS_ALARMLEV_CHANGE_DISABLED_CARD = 0x01000909;
        public const int MSG_ACS_ALARMLEV_CHANGED_BY_OPERATOR = 0x0100090A;
        public const int MSG_ACS_ALARMLEV_NOT_CHANGED_BY_IO = 0x0100090B;
        public const int MSG_ACS_ALARMLEV_NOT_CHANGED_BY_CARD = 0x0100090C;
        public const int MSG_ACS_ALARMLEV_CHANGE_DISABLED_OPERATOR = 0x0100090D;

        /// <summary>
        /// 0x01000910 to 0x01000912, three ids with no gaps.
        /// </summary>
        public const int MSG_ACS_PUSH_BUTTON_ENTER = 0x01000910;
        public const int MSG_ACS_PUSH_BUTTON_NO_ENTER = 0x01000911;
        public const int MSG_ACS_CLOSED_DOOR_BOOKING = 0x01000912;

        /// <summary>
        /// 0x01000960 to 0x01000964, five ids with no gaps.
        /// </summary>
        public const int MSG_ACS_OTIS_DUPLICATE = 0x01000960;
        public const int MSG_ACS_OTIS_NOT_CONFIGURED = 0x01000961;
        public const int MSG_ACS_OTIS_AUDIT_RECORD = 0x01000962;
        public const int MSG_ACS_OTIS_SEQUENCE_NORMAL = 0x01000963;
        public const int MSG_ACS_OTIS_CONFIGURATION_OK = 0x01000964;


        /// <summary>
        /// The CAT_ values form a separate small set. Every one is at most 0x0100 (256), below the
        /// smallest message id 1000, so no category equals a message id declared in this class.
        /// CAT_ALL is the largest; the rest range from 0x0003 to 0x00e5.
        /// </summary>
        public const int CAT_ALL = 0x0100;
        public const int CAT_BEGINTRANSACTION = 0x0003;
        public const int CAT_ENDTRANSACTION = 0x0004;
        public const int CAT_PRCMGM = 0x0005;
        public const int CAT_DBACTION = 0x0006;
        public const int CAT_SSCMD = 0x0007;

        /// <summary>
        /// Filter categories take 0x0041 to 0x0048, one per filter, with no gaps.
        /// </summary>
        public const int CAT_ALARMMANAGEMENT = 0x0041;
        public const int CAT_FILTERDB = 0x0042;
        public const int CAT_FILTERAC = 0x0043;
        public const int CAT_FILTERAM = 0x0044;
        public const int CAT_FILTERPM = 0x0045;
        public const int CAT_FILTERDLGM = 0x0046;
        public const int CAT_FILTERRP = 0x0047;
        public const int CAT_FILTERSP = 0x0048;

        /// <summary>
        /// Replication and update categories take 0x0082 to 0x0086 with no gaps.
        /// </summary>
        public const int CAT_REPLICATIONDB = 0x0082;
        public const int CAT_DBUPDATE = 0x0083;
        public const int CAT_SPUPDATE = 0x0084;
        public const int CAT_REPLICATIONSP = 0x0085;
        public const int CAT_REPLICATIONMSG = 0x0086;

        public const int CAT_LGFTESTA = 0x00c2;     /* Category for LGF function test (for VIDOS Extensions / Enhancements) */
        public const int CAT_LGFTESTB = 0x00c3;     /* Category for LGF function test (for VIDOS Extensions / Enhancements) */
        public const int CAT_LGFTESTC = 0x00c4;     /* Category for LGF function test (for VIDOS Extensions / Enhancements) */

        public const int CAT_TEMP = 0x00cd;     /* Category for temporary/test purpose message logging, shall not be used by productive code */
        public const int CAT_TIMETEST = 0x00ce;     /* Category for MAC and ACS regular AMC time comparison */
        public const int CAT_MAC = 0x00cf;     /* Category for MAC task and ACS regular AMC set operational time */
        public const int CAT_CMS = 0x00d1;      /* Category for CMS task */
        public const int CAT_GUARDTOUR = 0x00d2;     /* Category for Guard Tour task */

        /// <summary>
        /// 0x00d3 and 0x00d4 fall between the guard tour category (0x00d2) and the device status
        /// category (0x00d5).
        /// </summary>
        public const int CAT_REPLICATIONUP0 = 0x00d3;

        public const int CAT_REPLICATIONUP1 = 0x00d4;

        public const int CAT_ACDEVICESTATUS = 0x00d5;     /* Category for ACS device state and status signals */
        public const int CAT_PROTOCOL = 0x00d6;     /* Category for ACS request protocol */

        public const int CAT_RADIATIONACTIVITY = 0x00d7;   /* Category for ACS radiation activity */
        public const int CAT_TIMEATTENDANCE = 0x00d8;      /* Category for ACS Time&Attendance evaluation */
        public const int CAT_ABG = 0x00d9;      /* Category for ABG  */
        public const int CAT_PAC = 0x00da;      /* Category for PAC task */
        public const int CAT_DMS = 0x00db;      /* Category for DMS task */
        public const int CAT_IMP = 0x00dc;      /* Category for Import/Export task */
        public const int CAT_OLS = 0x00dd;      /* Category for the whole Offline Locking System */
        public const int CAT_KEY_CABINET = 0x00de;     /* Category for Key Cabinet */
        public const int CAT_API = 0x00df;      /* Category for External API */
        public const int CAT_EPM = 0x00e0;     /* Category for electronic parking management */
        public const int CAT_EMAIL = 0x00e1;     /* Category for email notification */
        public const int CAT_SVSI = 0x00e2;     /* Category for Second Video Streaming Interface */
        public const int CAT_PERSISTANCE = 0x00e3;     /* Category for persistance */
        public const int CAT_MAC_MOVEMENT = 0x00e4;   /* Category for mac movement management by name*/
        /// <summary>
        /// 0x00e5 is 229, the highest CAT_ value after CAT_ALL. After it the list returns to
        /// message ids.
        /// </summary>
        public const int CAT_TLM = 0x00e5;     
        /// <summary>
        /// 0x0100065E is 16778846, one above MSG_ACS_EXTERNAL_TIMEOUT (16778845, 0x0100065D). These
        /// OSDPSC ids therefore continue the 0x065x run of the ACS group, even though they are
        /// listed after the categories.
        /// </summary>
        public const int MSG_ACS_OSDPSC_BADCONFIGURATION = 0x0100065E;
        public const int MSG_ACS_OSDPSC_BADSCBKD = 0x0100065F;
        public const int MSG_ACS_OSDPSC_BADSCBK = 0x01000660;
        public const int MSG_ACS_OSDPSC_SCBKDELIVERYFAIL = 0x01000661;
        public const int MSG_ACS_OSDPSC_READERNOTSUPPORTSC = 0x01000662;
        /// <summary>
        /// The OSDPSC run has no gaps from 0x065E to 0x0666 (16778854).
        /// </summary>
        public const int MSG_ACS_OSDPSC_READER_FIRST_INIT = 0x01000663;
        public const int MSG_ACS_OSDPSC_SECURE_ON = 0x01000664;
        public const int MSG_ACS_OSDPSC_SECURE_LOST = 0x01000665;
        public const int MSG_ACS_OSDPSC_CHANGEPREVENTED = 0x01000666;
        /// <summary>
        /// 0x01000670 and 0x01000671. MSG_ACS_BOLT_SABOTAGE, further down, takes 0x01000672.
        /// </summary>
        public const int MSG_ACS_DOOR_DID_NOT_OPEN = 0x01000670;
        public const int MSG_ACS_DOOR_DID_NOT_CLOSE = 0x01000671;
        /// <summary>
        /// 0x01000680 to 0x01000683, one per blocking cause.
        /// </summary>
        public const int MSG_ACS_BLOCKING_TIMEMODEL = 0x01000680;
        public const int MSG_ACS_BLOCKING_STAFF = 0x01000681;
        public const int MSG_ACS_BLOCKING_ALARM = 0x01000682;
        public const int MSG_ACS_BLOCKING_MANUALMODE = 0x01000683;
        /// <summary>
        /// The BIO results are split: match and no-match are 0x0690/0x0691, while timeout, alarm
        /// finger and device error are back at 0x066A to 0x066C, below the blocking ids.
        /// </summary>
        public const int MSG_ACS_BIO_VERIFY_MATCH = 0x01000690;
        public const int MSG_ACS_BIO_VERIFY_NOMATCH = 0x01000691;
        public const int MSG_ACS_BIO_VERIFY_TIMEOUT = 0x0100066A;
        public const int MSG_ACS_BIO_VERIFY_ALARM_FINGER = 0x0100066B;
        public const int MSG_ACS_BIO_VERIFY_DEVICE_ERROR = 0x0100066C;
        /// <summary>
        /// The HAND ids have their own run with no gaps, 0x0780 to 0x0785.
        /// </summary>
        public const int MSG_ACS_HAND_VERIFY_MATCH = 0x01000780;
        public const int MSG_ACS_HAND_VERIFY_NOMATCH = 0x01000781;
        public const int MSG_ACS_HAND_VERIFY_TIMEOUT = 0x01000782;
        public const int MSG_ACS_HAND_NO_TEMPLATE = 0x01000783;
        public const int MSG_ACS_HAND_VERIFY_DEVICE_ERROR = 0x01000784;
        public const int MSG_ACS_HAND_VERIFY_PROTOCOL_ERROR = 0x01000785;
        /// <summary>
        /// 0x01000790 and 0x01000791, started first and result second.
        /// </summary>
        public const int MSG_ACS_MAC_MOVEMENT_STARTED = 0x01000790;
        public const int MSG_ACS_MAC_MOVEMENT_RESULT = 0x01000791;
        /// <summary>
        /// 0x01000692 follows straight after BIO no-match (0x0691). The ids through
        /// MSG_ACS_SLUICE_IDLE go up by one to 0x010006A0.
        /// </summary>
        public const int MSG_ACS_DOOR_PERMANENT_UNLOCK = 0x01000692;
        public const int MSG_ACS_JUNCTION_LOCK_ACTIVE = 0x01000693;
        public const int MSG_ACS_JUNCTION_LOCK_NOT_ACTIVE = 0x01000694;
        public const int MSG_ACS_JUNCTION_LOCK_DISABLED = 0x01000695;
        public const int MSG_ACS_JUNCTION_LOCK_PROVIDING_PASSAGE = 0x01000696;
        public const int MSG_ACS_JUNCTION_LOCK_INSIDE_PASSAGE_SPACE = 0x01000697;
        public const int MSG_ACS_EMERGENCY_BUTTON = 0x01000698;
        public const int MSG_ACS_DOOR_FAILURE = 0x01000699;
        public const int MSG_ACS_JUNCTION_LOCK_MALFUNCTION = 0x0100069A;
        public const int MSG_ACS_SLUICE_MODE_INBOUND = 0x0100069B;
        public const int MSG_ACS_SLUICE_MODE_OUTBOUND = 0x0100069C;
        public const int MSG_ACS_SLUICE_MODE_BOTH = 0x0100069D;
        public const int MSG_ACS_SLUICE_MODE_BLOCKED = 0x0100069E;
        public const int MSG_ACS_SLUICE_MODE_UNLOCKED = 0x0100069F;
        public const int MSG_ACS_SLUICE_IDLE = 0x010006A0;
        /// <summary>
        /// 0x01000672 takes the slot after MSG_ACS_DOOR_DID_NOT_CLOSE (0x0671).
        /// </summary>
        public const int MSG_ACS_BOLT_SABOTAGE = 0x01000672;

        /// <summary>
        /// 0x01000800 upward in steps of one to 0x0100081d (16779293), with no gaps.
        /// </summary>
        public const int MSG_ACS_LCK_HARWARE_CHANGED = 0x01000800;
        public const int MSG_ACS_LCK_WHITELIST_RESIDUAL = 0x01000801;
        public const int MSG_ACS_LCK_LOCK_STATE_INVALID = 0x01000802;
        /// <summary>
        /// The battery states are not adjacent: warning is 0x03 and alarm 0x04, while OK 0x1b,
        /// internal 0x1c and unknown 0x1d come at the end of the run.
        /// </summary>
        public const int MSG_ACS_LCK_BATTERY_WARNING = 0x01000803;
        public const int MSG_ACS_LCK_BATTERY_ALARM = 0x01000804;
        public const int MSG_ACS_LCK_WHITELIST_ACTIVE = 0x01000805;
        public const int MSG_ACS_LCK_WHITELIST_DEACTIVATED = 0x01000806;
        public const int MSG_ACS_LCK_QOS_CHANGED = 0x01000807;
        public const int MSG_ACS_LCK_CHECK_TIMEOUT = 0x01000808;
        public const int MSG_ACS_LCK_PASSAGE_CANCELLED = 0x01000809;
        public const int MSG_ACS_LCK_NO_PASSAGE = 0x0100080a;
        public const int MSG_ACS_LCK_SYSTEM_INCONSISTENCY = 0x0100080b;
        public const int MSG_ACS_LCK_COUNTER1 = 0x0100080c;
        public const int MSG_ACS_LCK_COUNTER2 = 0x0100080d;
        /// <summary>
        /// LOCAL_ACCESS is 0x0e, then user activation and release take 0x0f/0x10 and time
        /// activation and release take 0x11/0x12.
        /// </summary>
        public const int MSG_ACS_LCK_LOCAL_ACCESS = 0x0100080e;
        public const int MSG_ACS_LCK_USER_ACTIVATION = 0x0100080f;
        public const int MSG_ACS_LCK_USER_RELEASE = 0x01000810;
        public const int MSG_ACS_LCK_TIME_ACTIVATION = 0x01000811;
        public const int MSG_ACS_LCK_TIME_RELEASE = 0x01000812;
        public const int MSG_ACS_LCK_SYSTEM_ERROR = 0x01000813;
        public const int MSG_ACS_LCK_ALREADY_IN_WHITELIST = 0x01000814;
        public const int MSG_ACS_LCK_WHITELIST_FULL = 0x01000815;
        public const int MSG_ACS_LCK_NOT_IN_WHITELIST = 0x01000816;
        public const int MSG_ACS_LCK_UNKNOWN_ADDRESS = 0x01000817;
        public const int MSG_ACS_LCK_RESTART = 0x01000818;
        public const int MSG_ACS_LCK_DEVICE_INFORMATION = 0x01000819;
        public const int MSG_ACS_LCK_WHITELIST_ERROR = 0x0100081a;
        public const int MSG_ACS_LCK_BATTERY_OK = 0x0100081b;
        public const int MSG_ACS_LCK_BATTERY_INTERNAL = 0x0100081c;
        public const int MSG_ACS_LCK_BATTERY_UNKNOWN = 0x0100081d;

        /// <summary>
        /// 0x01010001 has high word 0x0101 rather than 0x0100, so a test for high word 0x0100
        /// leaves out these four screening and hand-vein ids.
        /// </summary>
        public const int MSG_ACS_ENABLED_RAND_SCREENING = 0x01010001;
        public const int MSG_ACS_DISABLED_RAND_SCREENING = 0x01010002;
        public const int MSG_ACS_ENABLED_HAND_VEIN_CHECK = 0x01010003;
        public const int MSG_ACS_DISABLED_HAND_VEIN_CHECK = 0x01010004;
        /// <summary>
        /// 16779654 is 16777216 + 2438, or 0x01000986, following the DMS IPPANEL ids at 0x0983 to
        /// 0x0985. Network config and storage size come next, at 0x0987 and 0x0988.
        /// </summary>
        public const int MSG_ACS_PIC_TRACING = 16779654;
        public const int MSG_ACS_NETWORK_CONFIG_CHANGE = 16779655;
        public const int MSG_ACS_STORAGE_DEVICE_SIZE = 16779656;
        /// <summary>
        /// 16779665 is 0x01000991. No name uses 16779667 (0x0993), so COMM_CLOSED is 0x0994, and
        /// the HOST and SSEC ids continue by one to 0x099C (16779676).
        /// </summary>
        public const int MSG_ACS_SMARTSEC_COMM_OK = 16779665;
        public const int MSG_ACS_SMARTSEC_COMM_NOT_OK = 16779666;
        public const int MSG_ACS_SMARTSEC_COMM_CLOSED = 16779668;
        public const int MSG_ACS_HOST_CONNECTED = 16779669;
        public const int MSG_ACS_HOST_PROMOTED_TO_PRIMARY = 16779670;
        public const int MSG_ACS_HOST_DISCONNECTED = 16779671;
        /// <summary>
        /// HOST connected is 0x0995, promoted 0x0996, disconnected 0x0997, denied promotion 0x0998
        /// and demoted 0x0999. The SSEC key ids follow at 0x099A to 0x099C.
        /// </summary>
        public const int MSG_ACS_HOST_DENIED_PRIMARY_PROMOTION = 16779672;
        public const int MSG_ACS_HOST_DEMOTED_PRIMARY = 16779673;
        public const int MSG_ACS_SSEC_KEY_CHANGED = 16779674;
        public const int MSG_ACS_SSEC_KEY_REQUESTED = 16779675;
        public const int MSG_ACS_SSEC_KEY_CLEARED = 16779676;

        /// <summary>
        /// 16779664 is 0x01000990, the slot just before MSG_ACS_SMARTSEC_COMM_OK, even though it is
        /// declared last in the class.
        /// </summary>
        public const int MSG_ACS_SHUTDOWN = 16779664;
    }
}
