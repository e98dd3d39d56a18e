namespace Ixdalin.VALVOZA.MAP5000.Client
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    
    /// <summary>
    /// Type of Parent Area
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum AreaConfigurationParentAreaType
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"NOTAPARENT")]
        NOTAPARENT = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MASTER")]
        MASTER = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SHARED")]
        SHARED = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"BANK")]
        BANK = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"PASSTHRU")]
        PASSTHRU = 4,
        
    }
}
