namespace Ixdalin.VALVOZA.MAP5000.Client
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum SpecialDayModelRepeatPolicy
    {
        [System.Runtime.Serialization.EnumMember(Value = @"annually")]
        Annually = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"monthly")]
        Monthly = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"easterBased")]
        EasterBased = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"custom")]
        Custom = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"no")]
        No = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum SpecialDayModelEasterOffset
    {
        [System.Runtime.Serialization.EnumMember(Value = @"-2")]
        Minus2 = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"0")]
        _0 = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"1")]
        _1 = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"39")]
        _39 = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"49")]
        _49 = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"50")]
        _50 = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"60")]
        _60 = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum UserBasicDataUserType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Installer:Standard")]
        InstallerStandard = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Installer:One-Time-Use")]
        InstallerOneTimeUse = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Installer:Temporary")]
        InstallerTemporary = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"User:Standard")]
        UserStandard = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"User:One-Time-Use")]
        UserOneTimeUse = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"User:Temporary")]
        UserTemporary = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum UserBasicDataLanguage
    {
        [System.Runtime.Serialization.EnumMember(Value = @"en-US")]
        EnUS = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"de-DE")]
        DeDE = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"fr-FR")]
        FrFR = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"nl-NL")]
        NlNL = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"hu-HU")]
        HuHU = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"pl-PL")]
        PlPL = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"it-IT")]
        ItIT = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"ru-RU")]
        RuRU = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"es-ES")]
        EsES = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"cs-CZ")]
        CsCZ = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"pt-PT")]
        PtPT = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"lv-LV")]
        LvLV = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"ro-RO")]
        RoRO = 12,
        [System.Runtime.Serialization.EnumMember(Value = @"lt-LT")]
        LtLT = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"uk-UK")]
        UkUK = 14,
    }
}
