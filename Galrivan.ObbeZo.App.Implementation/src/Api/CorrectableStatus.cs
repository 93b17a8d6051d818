namespace Galrivan.ObbeZo.App.Implementation.Api
{
        [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
        public enum CorrectableStatus
        {
            [System.Runtime.Serialization.EnumMember(Value = "Unspecified")]
            Unspecified = 0,
            [System.Runtime.Serialization.EnumMember(Value = "Correctable")]
            Correctable = 1,
            [System.Runtime.Serialization.EnumMember(Value = "NotCorrectable")]
            NotCorrectable = 2,
            [System.Runtime.Serialization.EnumMember(Value = "NoStops")]
            NoStops = 3,
            [System.Runtime.Serialization.EnumMember(Value = "WaitingForLateTaps")]
            WaitingForLateTaps = 4,
            [System.Runtime.Serialization.EnumMember(Value = "Expired")]
            Expired = 5,
            [System.Runtime.Serialization.EnumMember(Value = "NotSupported")]
            NotSupported = 6,
            [System.Runtime.Serialization.EnumMember(Value = "UnknownTechnicalError")]
            UnknownTechnicalError = 7,
            CorrectionTermExpired = Expired,
            TechnicalError = UnknownTechnicalError,
            TripNotSupported = NotSupported,
        }
}
