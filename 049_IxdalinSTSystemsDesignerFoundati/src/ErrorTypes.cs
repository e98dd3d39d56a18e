using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Severity/Notification type of Error.
    /// </summary>
    [Flags]
    public enum ErrorTypes
    {
        /// <summary>
        /// No severity type.
        /// </summary>
        None = 0,

        /// <summary>
        /// Basic Error
        /// </summary>
        BasicError = 1,

        /// <summary>
        /// Basic warning
        /// </summary>
        BasicWarning = 2,

        /// <summary>
        /// Basic information
        /// </summary>
        BasicInfo = 4,

        /// <summary>
        /// Setup/Initialization time error
        /// </summary>
        SetupError = 8 + BasicError,

        /// <summary>
        /// Shut down error, while closing a model (Especially Data Storage model storing data, while closing)
        /// </summary>
        ShutdownError = 16 + BasicError,

        /// <summary>
        /// Logger process exceptions
        /// </summary>
        LoggerException = 32 + BasicError,

        /// <summary>
        /// Unexpected Error
        /// </summary>
        UnexpectedError = 64 + BasicError,

        /// <summary>
        /// Unhandled exceptions
        /// </summary>
        UnhandledException = 128 + BasicError,

        /// <summary>
        /// Calculation error types.
        /// </summary>
        Calculation = 256,

        /// <summary>
        /// Defines error types that does not require an action from the user
        /// </summary>
        Repeatable = 512,

        /// <summary>
        /// Calculation error
        /// </summary>
        CalculationError = Calculation | BasicError,

        /// <summary>
        /// Calculation warning
        /// </summary>
        CalculationWarning = Calculation | BasicWarning,

        /// <summary>
        /// Calculation information
        /// </summary>
        Information = Calculation | BasicInfo
    }
}
