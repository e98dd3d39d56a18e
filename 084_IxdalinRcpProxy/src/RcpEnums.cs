/*
 * Holds the numeric codes the RCP proxy uses for the protocol. There are opcodes for reading alarm
 * and state data, status codes for results and errors, and action values that mark the kind of a
 * message. Two flag enums name the bits of 16-bit VIPROC alarm and detector words, so a word can
 * be tested bit by bit or split into several names.
 */
namespace Ixdalin.RcpProxy
{
	//===============================================================
	//! Functional Opcodes defined in standard
	internal enum Opcodes : uint
	{
		/// <summary>
		/// The enum is based on uint because GetVSGPeakEvent, 0xD1B20C30, is larger than
		/// int.MaxValue and would not fit a signed 32-bit value.
		/// </summary>
		GetViprocAlarm =              0x8070C30,
		GetAuprocAlarm =              0xA790C30,
		/// <summary>
		/// This has the same value as GetVideoAlarmState, 0x1C20030, so both names mean one opcode,
		/// and turning the number back into a name can give either one.
		/// </summary>
		GetVideoLossAlarm =           0x1C20030,
		GetVSGPeakEvent =             0xD1B20C30,
		GetInputPinState =            0x1C00030,
		GetRelayOutputState =         0x1C10030,
		GetVideoAlarmState =          0x1C20030,
		GetMotionAlarmState =         0x1C30030,
	}

	//===============================================================
	// errors defined in RCP specifications
	public enum RcpStatusCode
	{
		/// <summary>
		/// Codes up to 0xF0 fit in one byte, but the codes from ResponseTimeout (0x101) upward do
		/// not, so they need the int width of the enum.
		/// </summary>
		Success =                  	                 0x00,
		UnknownError =                             0xFF,
		InvalidVersion =                           0x10,
		NotRegistered =                            0x20,
		InvalidClientId =                          0x21,
		InvalidMethod =                            0x30,
		InvalidCmd =                               0x40,
		InvalidAccessType =                        0x50,
		InvalidDatatType =                         0x60,
		WriteError =                               0x70,
		PacketSizeError =                          0x80,
		ReadNotSupported =                         0x90,
		InvalidAuthorizationLevel =                0xA0,
		InvalidSessionId =                         0xB0,
		RetryLater =                               0xC0,
		CommandSpecific =                          0xF0,
		ResponseTimeout =                         0x101,
		BadParameter =                            0x102,
		RegistrationFailed =                      0x103,
		InvalidAddress =                          0x104,
		AddressNotFound =                         0x105,
		ExtensionMismatch =                       0x106,
		ConnectionReset =                         0x107,
		ConnectionError =                         0x108,
		WouldBlock =                              0x109,
		CertificateValidationFailed =             0x110,
		I_SessionEnd =                            0x121,
		I_ApplicationDisconnect =                 0x122,
		I_ConnectionRelease =                     0x123,
		I_SessionTimeout =                        0x124,
		I_ConnectionSuspend =                     0x125,
		I_ConnectionCloseHttp10 =                 0x126,
		SocketError =                             0x131,
		TPTK_Mismatch =                           0x132,
		TLS_Handshake =                           0x140,
		TLS_Temporarykey =                        0x141,
		TLS_NoCommonCipherSpec =                  0x142,
		TLS_ClientCertNotFound =                  0x143,
		TLS_InvalidClientCert =                   0x144,
		HTTP_StatusCodeBase =                    0x2710,
		/// <summary>
		/// This equals the base 0x2710 (10000) plus 200, which gives 10200.
		/// </summary>
		HTTP_StatusOK =                        0x2710 + 200
	}

    //===============================================================
    // Valid combinations of actions (do not use ValueTable action)
    public enum RcpAction
    {
        /// <summary>
        /// The four basic kinds use only the low two bits, values 0 to 3.
        /// </summary>
        Request = 0x00,
        Reply = 0x01,
        Message = 0x02,
        Error = 0x03,    // generic, errno is any protocol thingie
        Extension = 0x80,
        ValueTable = 0x40,
        /// <summary>
        /// Masking with 0xFC clears those two low bits, so 0x41 &amp; 0xFC gives 0x40, which is
        /// ValueTable.
        /// </summary>
        ValueTableMask = 0xFC,
        ClientError = 0xFF
    }

    //===============================================================
    // \sa SystemMessage Bit order of Viproc Alarms
    [System.Flags()]
    internal enum ViprocAlarmFlag : ushort
    {
        /// <summary>
        /// The Flags attribute lets one word carry several alarms, so 0x3000 decodes to TooBright
        /// together with TooDark. No member uses 0x0800 or the low five bits.
        /// </summary>
        ViprocAlarmDefaultTask = 0x8000,
        ViprocAlarmGlobalChange = 0x4000,
        ViprocAlarmTooBright = 0x2000,
        ViprocAlarmTooDark = 0x1000,
        ViprocAlarmTooBlurry = 0x0400,
        ViprocAlarmSignalLoss = 0x0200,
        ViprocAlarmReferenceFailed = 0x0100,
        ViprocAlarmInvalidConfiguration = 0x0080,
        ViprocAlarmFlameDetection = 0x0040,
        ViprocAlarmSmokeDetection = 0x0020
    };

    //===============================================================
    // \sa SystemMessage Bit order of Viproc Detectors
    [System.Flags()]
    internal enum ViprocDetectorFlag : ushort
    {
        /// <summary>
        /// Detector n is bit n-1, so detector 10 is 1 &lt;&lt; 9, which is 0x0200. All sixteen bits
        /// of the word are used.
        /// </summary>
        ViprocDetector_1 = 0x0001,
        ViprocDetector_2 = 0x0002,
        ViprocDetector_3 = 0x0004,
        ViprocDetector_4 = 0x0008,
        ViprocDetector_5 = 0x0010,
        ViprocDetector_6 = 0x0020,
        ViprocDetector_7 = 0x0040,
        ViprocDetector_8 = 0x0080,
        ViprocDetector_9 = 0x0100,
        ViprocDetector_10 = 0x0200,
        ViprocDetector_11 = 0x0400,
        ViprocDetector_12 = 0x0800,
        ViprocDetector_13 = 0x1000,
        ViprocDetector_14 = 0x2000,
        ViprocDetector_15 = 0x4000,
        ViprocDetector_16 = 0x8000
    };
}
