using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous {
    /// <summary>
    /// The status of a medium.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum MediumStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "Unknown")]
        Unknown = 0,
        [System.Runtime.Serialization.EnumMember(Value = "OnStock")]
        OnStock = 1,
        [System.Runtime.Serialization.EnumMember(Value = "Suspended")]
        Suspended = 2,
        [System.Runtime.Serialization.EnumMember(Value = "Active")]
        Active = 3,
        [System.Runtime.Serialization.EnumMember(Value = "RenewedActive")]
        RenewedActive = 4,
        [System.Runtime.Serialization.EnumMember(Value = "Retired")]
        Retired = 5,
    }
    /// <summary>
    /// The type of medium.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum MediumType
    {
        [System.Runtime.Serialization.EnumMember(Value = "Unknown")]
        Unknown = 0,
        [System.Runtime.Serialization.EnumMember(Value = "Emv")]
        Emv = 1,
        [System.Runtime.Serialization.EnumMember(Value = "DigitalEmvClt")]
        DigitalEmvClt = 2,
        [System.Runtime.Serialization.EnumMember(Value = "PhysicalEmvClt")]
        PhysicalEmvClt = 3,
        [System.Runtime.Serialization.EnumMember(Value = "CreditCard")]
        CreditCard = 4,
        [System.Runtime.Serialization.EnumMember(Value = "OvChipkaart")]
        OvChipkaart = 5,
        [System.Runtime.Serialization.EnumMember(Value = "ClosedLoopToken")]
        ClosedLoopToken = 6,
    }
    /// <summary>
    /// The type of payment method.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum PaymentMethodType
    {
        [System.Runtime.Serialization.EnumMember(Value = "EMV")]
        EMV = 0,
        [System.Runtime.Serialization.EnumMember(Value = "DDM")]
        DDM = 1,
        [System.Runtime.Serialization.EnumMember(Value = "SSP")]
        SSP = 2,
        [System.Runtime.Serialization.EnumMember(Value = "BAL")]
        BAL = 3,
        [System.Runtime.Serialization.EnumMember(Value = "POSTPAID")]
        POSTPAID = 4,
        [System.Runtime.Serialization.EnumMember(Value = "EPURSE")]
        EPURSE = 5,
    }
    /// <summary>
    /// Type of payment
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum PaymentType
    {
        [System.Runtime.Serialization.EnumMember(Value = "Trip")]
        Trip = 0,
        [System.Runtime.Serialization.EnumMember(Value = "Refund")]
        Refund = 1,
        [System.Runtime.Serialization.EnumMember(Value = "Reservation")]
        Reservation = 2,
        [System.Runtime.Serialization.EnumMember(Value = "AccountVerification")]
        AccountVerification = 3,
        [System.Runtime.Serialization.EnumMember(Value = "Debtrecovery")]
        Debtrecovery = 4,
        [System.Runtime.Serialization.EnumMember(Value = "CancelReservation")]
        CancelReservation = 5,
        [System.Runtime.Serialization.EnumMember(Value = "Cancel")]
        Cancel = 6,
        [System.Runtime.Serialization.EnumMember(Value = "Balancecreate")]
        Balancecreate = 7,
        [System.Runtime.Serialization.EnumMember(Value = "BalanceCreateGoodwill")]
        BalanceCreateGoodwill = 8,
        [System.Runtime.Serialization.EnumMember(Value = "TopUp")]
        TopUp = 9,
        [System.Runtime.Serialization.EnumMember(Value = "Withdrawal")]
        Withdrawal = 10,
    }
}
