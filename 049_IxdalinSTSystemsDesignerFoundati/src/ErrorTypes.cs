using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Severity/Notification type of Error.
    /// </summary>
    [Flags]
    public enum ErrorTypes : long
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
        Information = Calculation | BasicInfo,

        // Severity under the names the callers use.
        Error = BasicError,
        Warning = BasicWarning,
        Info = BasicInfo,
        Informational = BasicInfo,
        WarningError = BasicWarning | BasicError,
        InfoError = BasicInfo | BasicError,
        OK = None,

        // How an entry is handled and shown: each has its own flag, tested with HasFlag.
        Exception = 1L << 10,
        Fatal = 1L << 11,
        Message = 1L << 12,
        Toast = 1L << 13,
        Modal = 1L << 14,
        Log = 1L << 15,
        Navigatable = 1L << 16,
        DoNotHide = 1L << 17,
        ForceDisplay = 1L << 18,
        ShowAlwaysInToolTip = 1L << 19,
        HighImportance = 1L << 20,
        Clearable = 1L << 21,
        Changeable = 1L << 22,
        ResetToDefaultValue = 1L << 23,
        CanBeEditedInProject = 1L << 24,
        Manual = 1L << 25,
        Undo = 1L << 26,

        // Where an entry comes from.
        Application = 1L << 27,
        Configuration = 1L << 28,
        Design = 1L << 29,
        Model = 1L << 30,
        Node = 1L << 31,
        Property = 1L << 32,
        Project = 1L << 33,
        IO = 1L << 34,
        Read = 1L << 35,
        Write = 1L << 36,
        Gui = 1L << 37,
        Runtime = 1L << 38,
        Input = 1L << 39,
        Constraint = 1L << 40,
        Restrict = 1L << 41,
        Dependent = 1L << 42,
        Location = 1L << 43,
        Parameter = 1L << 44,
        Element = 1L << 45,
        General = 1L << 46,
        Primary = 1L << 47,
        Hard = 1L << 48,
        Custom = 1L << 49,
        Semantics = 1L << 50,
        Syntax = 1L << 51,
        Structural = 1L << 52,
        Conversion = 1L << 53,
        CompilationProcess = 1L << 54,
        Compliance = 1L << 55,
        Recommendation = 1L << 56,
        Recognized = 1L << 57,
        Production = 1L << 58,
        Power = 1L << 59,
        HmpTransfer = 1L << 60,
        SearchResult = 1L << 61,
        ErrorTexts = 1L << 62,
        DistributedModel = 1L << 63,

        // Combinations and other names of the flags above.
        Setup = 8,
        Designer = Design,
        Modelling = Model,
        Settings = Configuration,
        Display = Gui,
        Restricted = Restrict,
        PowerBudget = Power | Calculation,
        SendPlanAndProposal = Project | Write,
        NotFound = Read | IO,
        ConfigFile = Configuration | IO,
        ExternalFault = IO | BasicError,
        SaveFailure = Write | BasicError,
        InternalError = UnexpectedError,
        ValueWarning = Property | BasicWarning,
        InvalidData = Input | BasicError,
        InfoMessage = BasicInfo | Message,
        FatalError = Fatal | BasicError,
        FatalException = Fatal | Exception | BasicError,
        FatalCore = Fatal | Application | BasicError,
        UserCritical = HighImportance | BasicError,
        ModelError = Model | BasicError,
        WarningModelLevel = Model | BasicWarning,
        RuntimeError = Runtime | BasicError,
        RuleError = Constraint | BasicError,
        RulesConflict = Constraint | Dependent | BasicWarning,
        BlockingError = Hard | BasicError,
        AvenarSemanticError = Semantics | BasicError,
        ValidationLoadError = Constraint | Read | BasicError,
        ValidationLoadInfo = Constraint | Read | BasicInfo,
        ReplacementInformation = Recommendation | BasicInfo,
        Vde0833ProductLimitExceeded = Compliance | Constraint | BasicError
    }
}
