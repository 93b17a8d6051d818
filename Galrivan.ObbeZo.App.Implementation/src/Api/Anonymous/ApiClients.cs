namespace Galrivan.ObbeZo.App.Implementation.Api.Anonymous {
	using System = global::System;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
	public enum PersonalizedColor
	{
		[System.Runtime.Serialization.EnumMember(Value = @"Pink")]
		Pink = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"Green")]
		Green = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"Sky")]
		Sky = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Yellow")]
		Yellow = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"Orange")]
		Orange = 4,

		[System.Runtime.Serialization.EnumMember(Value = @"Purple")]
		Purple = 5,

		[System.Runtime.Serialization.EnumMember(Value = @"Red")]
		Red = 6,

		[System.Runtime.Serialization.EnumMember(Value = @"Lime")]
		Lime = 7,

		[System.Runtime.Serialization.EnumMember(Value = @"Blue")]
		Blue = 8,

		[System.Runtime.Serialization.EnumMember(Value = @"Silver")]
		Silver = 9,

		[System.Runtime.Serialization.EnumMember(Value = @"Grey")]
		Grey = 10,

		[System.Runtime.Serialization.EnumMember(Value = @"Black")]
		Black = 11,
	}

	/// <summary>
	/// The reason for the transaction.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
	public enum TransactionReason
	{
		[System.Runtime.Serialization.EnumMember(Value = @"SettleOpenDebt")]
		SettleOpenDebt = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"TopUp")]
		TopUp = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"BindTokenByIban")]
		BindTokenByIban = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"BuyOvPas")]
		BuyOvPas = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"ValidateIbanForMiniApp")]
		ValidateIbanForMiniApp = 4,
	}

	/// <summary>The type of transport for which data is requested</summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
	public enum TransportType
	{
		[System.Runtime.Serialization.EnumMember(Value = @"AIR")]
		AIR = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"BUS")]
		BUS = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"COACH")]
		COACH = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"FUNICULAR")]
		FUNICULAR = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"METRO")]
		METRO = 4,

		[System.Runtime.Serialization.EnumMember(Value = @"RAIL")]
		RAIL = 5,

		[System.Runtime.Serialization.EnumMember(Value = @"TROLLEYBUS")]
		TROLLEYBUS = 6,

		[System.Runtime.Serialization.EnumMember(Value = @"TRAM")]
		TRAM = 7,

		[System.Runtime.Serialization.EnumMember(Value = @"WATER")]
		WATER = 8,

		[System.Runtime.Serialization.EnumMember(Value = @"CABLEWAY")]
		CABLEWAY = 9,

		[System.Runtime.Serialization.EnumMember(Value = @"OTHER")]
		OTHER = 10,
	}

	/// <summary>
	/// The type of transport.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
	public enum TransportTypeEnum
	{
		[System.Runtime.Serialization.EnumMember(Value = @"AIR")]
		AIR = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"BUS")]
		BUS = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"COACH")]
		COACH = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"FUNICULAR")]
		FUNICULAR = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"METRO")]
		METRO = 4,

		[System.Runtime.Serialization.EnumMember(Value = @"RAIL")]
		RAIL = 5,

		[System.Runtime.Serialization.EnumMember(Value = @"TROLLEYBUS")]
		TROLLEYBUS = 6,

		[System.Runtime.Serialization.EnumMember(Value = @"TRAM")]
		TRAM = 7,

		[System.Runtime.Serialization.EnumMember(Value = @"WATER")]
		WATER = 8,

		[System.Runtime.Serialization.EnumMember(Value = @"CABLEWAY")]
		CABLEWAY = 9,

		[System.Runtime.Serialization.EnumMember(Value = @"OTHER")]
		OTHER = 10,
	}


	/// <summary>The status of the trip</summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
	public enum TripStatus
	{
		/// <summary>Unspecified, usually only when there's a bug</summary>
		[System.Runtime.Serialization.EnumMember(Value = @"Unspecified")]
		Unspecified = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"COMPLETE")]
		COMPLETE = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"CORRECTED")]
		CORRECTED = 2,

		/// <summary>
		/// Check-in is expected to happen later but is required before the trip can be finished
		/// </summary>
		[System.Runtime.Serialization.EnumMember(Value = @"CKIEXPECTED")]
		CKIEXPECTED = 3,

		/// <summary>
		/// Check-out is expected to happen later but is required before the trip can be finished
		/// </summary>
		[System.Runtime.Serialization.EnumMember(Value = @"CKOEXPECTED")]
		CKOEXPECTED = 4,

		/// <summary>Check-in is missing and the trip can never be finished</summary>
		[System.Runtime.Serialization.EnumMember(Value = @"CKIMISSING")]
		CKIMISSING = 5,

		/// <summary>Check-out is missing and the trip can never be finished</summary>
		[System.Runtime.Serialization.EnumMember(Value = @"CKOMISSING")]
		CKOMISSING = 6,

		/// <summary>Interaction Stop is pending confirmation</summary>
		[System.Runtime.Serialization.EnumMember(Value = @"ISNPENDING")]
		ISNPENDING = 7,

		/// <summary>Only an Interaction Stop exists without a check-in or check-out</summary>
		[System.Runtime.Serialization.EnumMember(Value = @"ISNONLY")]
		ISNONLY = 8,
	}

}

namespace Galrivan.ObbeZo.App.Implementation.Api.DebtRecoveryTemporaryModels {
	using System = global::System;

	/// <summary>
	/// The issuing bank of the IBAN account we wish to get details of.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
	public enum IssuingBank
	{
		[System.Runtime.Serialization.EnumMember(Value = @"ABNAMRO")]
		ABNAMRO = 0,

		[System.Runtime.Serialization.EnumMember(Value = @"ASNBank")]
		ASNBank = 1,

		[System.Runtime.Serialization.EnumMember(Value = @"ING")]
		ING = 2,

		[System.Runtime.Serialization.EnumMember(Value = @"Rabobank")]
		Rabobank = 3,

		[System.Runtime.Serialization.EnumMember(Value = @"SNSBank")]
		SNSBank = 4,

		[System.Runtime.Serialization.EnumMember(Value = @"SNSRegioBank")]
		SNSRegioBank = 5,

		[System.Runtime.Serialization.EnumMember(Value = @"JalrevikBank")]
		JalrevikBank = 6,

		[System.Runtime.Serialization.EnumMember(Value = @"VanLanschot")]
		VanLanschot = 7,

		[System.Runtime.Serialization.EnumMember(Value = @"Milaria")]
		Milaria = 8,

		[System.Runtime.Serialization.EnumMember(Value = @"Bunq")]
		Bunq = 9,

		[System.Runtime.Serialization.EnumMember(Value = @"Handelsbanken")]
		Handelsbanken = 10,

		[System.Runtime.Serialization.EnumMember(Value = @"Revolut")]
		Revolut = 11,
	}

}
