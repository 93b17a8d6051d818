namespace Galrivan.ObbeZo.App.Implementation.Api
{
    using System = global::System;
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface IPersonalAccountDataClient
    {
        System.Threading.Tasks.Task<GetTokenResponse> GetTokenAsync(System.Guid? userId);
        
        System.Threading.Tasks.Task<GetTokenResponse> GetTokenAsync(System.Guid? userId, System.Threading.CancellationToken cancellationToken);
    
        System.Threading.Tasks.Task<GetPhotoResponse> GetPhotoAsync(GetPhotoRequest getPhotoResponse);
        
        System.Threading.Tasks.Task<GetPhotoResponse> GetPhotoAsync(GetPhotoRequest getPhotoResponse, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<EncryptedPersonalAccountDataDto> GetAsync(System.Guid xtat, string pemRsaPublicKey);
        
        System.Threading.Tasks.Task<EncryptedPersonalAccountDataDto> GetAsync(System.Guid xtat, string pemRsaPublicKey, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task PostAsync(System.Guid xtat, PersonalAccountDataCreationDto personalAccountData);
        
        System.Threading.Tasks.Task PostAsync(System.Guid xtat, PersonalAccountDataCreationDto personalAccountData, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task DeleteAsync(System.Guid xtat);
        
        System.Threading.Tasks.Task DeleteAsync(System.Guid xtat, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task PutNameAsync(System.Guid xtat, NameRecordDto nameRecord);
        
        System.Threading.Tasks.Task PutNameAsync(System.Guid xtat, NameRecordDto nameRecord, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task PutBirthDateAsync(System.Guid xtat, BirthdateRecordDto birthdateRecord);
        
        System.Threading.Tasks.Task PutBirthDateAsync(System.Guid xtat, BirthdateRecordDto birthdateRecord, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task PutPhotoAsync(System.Guid xtat, PhotoRecordDto photoRecord);
        
        System.Threading.Tasks.Task PutPhotoAsync(System.Guid xtat, PhotoRecordDto photoRecord, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<GetTokenResponse> GetToken2Async();
        
        System.Threading.Tasks.Task<GetTokenResponse> GetToken2Async(System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<GetPhotoResponse> GetPhoto2Async(string token);
        
        System.Threading.Tasks.Task<GetPhotoResponse> GetPhoto2Async(string token, System.Threading.CancellationToken cancellationToken);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface IStatisticsClient
    {
        System.Threading.Tasks.Task<int> GetUserStatisticsAsync(string statisticsKey);

        System.Threading.Tasks.Task<int> GetUserStatisticsAsync(string statisticsKey, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<int> GetNotificationStatisticsAsync(string statisticsKey);

        System.Threading.Tasks.Task<int> GetNotificationStatisticsAsync(string statisticsKey, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccountsTokens>> GetAccountsWithMultipleCardsLinkedStatisticsAsync(string statisticsKey);

        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccountsTokens>> GetAccountsWithMultipleCardsLinkedStatisticsAsync(string statisticsKey, System.Threading.CancellationToken cancellationToken);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITokensClient
    {
        System.Threading.Tasks.Task<TokenDetails> GetTokenDetailsAsync(System.Guid xbot);

        System.Threading.Tasks.Task<TokenDetails> GetTokenDetailsAsync(System.Guid xbot, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<TokenPersonalization> PutPersonalizationAsync(System.Guid xbot, TokenPersonalization personalization);
        
        System.Threading.Tasks.Task<TokenPersonalization> PutPersonalizationAsync(System.Guid xbot, TokenPersonalization personalization, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenPersonalizationWithOrder>> PutOrderAsync(System.Collections.Generic.IEnumerable<System.Guid> orderedXbots);
        
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenPersonalizationWithOrder>> PutOrderAsync(System.Collections.Generic.IEnumerable<System.Guid> orderedXbots, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task CheckNoOpenTripsForXbotAsync(System.Guid xbot);
        
        System.Threading.Tasks.Task CheckNoOpenTripsForXbotAsync(System.Guid xbot, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task WithdrawBalanceAsync(System.Guid xbot, WithdrawBalanceRequest request);

        System.Threading.Tasks.Task WithdrawBalanceAsync(System.Guid xbot, WithdrawBalanceRequest request, System.Threading.CancellationToken cancellationToken);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITransactionsClient
    {
        System.Threading.Tasks.Task<System.Uri> StartSettleDebtTransactionAsync(System.Guid xbot, Transaction transaction);
        
        System.Threading.Tasks.Task<System.Uri> StartSettleDebtTransactionAsync(System.Guid xbot, Transaction transaction, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<System.Uri> StartRechargeBalanceTransactionAsync(System.Guid xbot, RechargeBalanceTransaction transaction);

        System.Threading.Tasks.Task<System.Uri> StartRechargeBalanceTransactionAsync(System.Guid xbot, RechargeBalanceTransaction transaction, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<System.Uri> StartBuyOvPasTransactionAsync(BuyOvPasTransaction transaction);

        System.Threading.Tasks.Task<System.Uri> StartBuyOvPasTransactionAsync(BuyOvPasTransaction transaction, System.Threading.CancellationToken cancellationToken);

        [System.Obsolete]
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<IdealIssuer>> GetIDealIssuersAsync();
        
        [System.Obsolete]
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<IdealIssuer>> GetIDealIssuersAsync(System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<System.Uri> StartIbanValidationTransactionAsync(ValidateIbanTransaction transaction);
        
        System.Threading.Tasks.Task<System.Uri> StartIbanValidationTransactionAsync(ValidateIbanTransaction transaction, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<TransactionDetails> GetTransactionAsync(System.Guid orderId, TransactionReason? transactionReason);
        
        System.Threading.Tasks.Task<TransactionDetails> GetTransactionAsync(System.Guid orderId, TransactionReason? transactionReason, System.Threading.CancellationToken cancellationToken);
    
        System.Threading.Tasks.Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(System.Guid xbot);
        
        System.Threading.Tasks.Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(System.Guid xbot, System.Threading.CancellationToken cancellationToken);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITransitAccountsClient
    {
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenSummaryWithXtat>> RetrieveTransitAccountsAsync();
        
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TokenSummaryWithXtat>> RetrieveTransitAccountsAsync(System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<AppleOvPasResponse> RequestAppleOVPasAsync(AppleOvPasRequest requestData);

        System.Threading.Tasks.Task<AppleOvPasResponse> RequestAppleOVPasAsync(AppleOvPasRequest requestData, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<GoogleOvPasResponse> RequestGoogleOVPasAsync(GoogleOvPasRequest requestData);
        
        System.Threading.Tasks.Task<GoogleOvPasResponse> RequestGoogleOVPasAsync(GoogleOvPasRequest requestData, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<PhysicalOvPasResponse> RequestPhysicalOvPasAsync(PhysicalOvPasRequest physicalOvPasRequest);
        
        System.Threading.Tasks.Task<PhysicalOvPasResponse> RequestPhysicalOvPasAsync(PhysicalOvPasRequest physicalOvPasRequest, System.Threading.CancellationToken cancellationToken);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITripExportClient
    {
        [System.Obsolete]
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExportAsync(System.Guid xtat, System.DateTimeOffset? from, System.DateTimeOffset? to, bool? hasZeroAmountTripsExcluded);

        [System.Obsolete]
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExportAsync(System.Guid xtat, System.DateTimeOffset? from, System.DateTimeOffset? to, bool? hasZeroAmountTripsExcluded, System.Threading.CancellationToken cancellationToken);

        [System.Obsolete]
        System.Threading.Tasks.Task GenerateTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data);
        
        [System.Obsolete]
        System.Threading.Tasks.Task GenerateTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data, System.Threading.CancellationToken cancellationToken);

        [System.Obsolete]
        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data);
        
        [System.Obsolete]
        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfForTokenAsync(System.Guid xtat, TripExportPdfRequest data, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExport2Async(TripExportRequest2 request);

        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CroTrip>> RetrieveTripsForExport2Async(TripExportRequest2 request, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task GenerateTripExportPdfAsync(TripExportPdfRequest2 data);
        
        System.Threading.Tasks.Task GenerateTripExportPdfAsync(TripExportPdfRequest2 data, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(TripExportPdfRequest2 data);
        
        System.Threading.Tasks.Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(TripExportPdfRequest2 data, System.Threading.CancellationToken cancellationToken);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public interface ITripsClient
    {
        System.Threading.Tasks.Task<GenericPaginatedListOfCroTrip> GetTripHistoryForTokenAsync(System.Guid xtat, int? offset);

        System.Threading.Tasks.Task<GenericPaginatedListOfCroTrip> GetTripHistoryForTokenAsync(System.Guid xtat, int? offset, System.Threading.CancellationToken cancellationToken);

        System.Threading.Tasks.Task<CroTripDetailsPersonalized> GetTripDetailsAsync(System.Guid xbot, string tripId);

        System.Threading.Tasks.Task<CroTripDetailsPersonalized> GetTripDetailsAsync(System.Guid xbot, string tripId, System.Threading.CancellationToken cancellationToken);
    }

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
        [System.Runtime.Serialization.EnumMember(Value = "Provisional")]
        Provisional = 6,
        [System.Runtime.Serialization.EnumMember(Value = "Inactive")]
        Inactive = 7,
        [System.Runtime.Serialization.EnumMember(Value = "Expired")]
        Expired = 8,
    }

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

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum PersonalizedColor
    {
        [System.Runtime.Serialization.EnumMember(Value = "Pink")]
        Pink = 0,
        [System.Runtime.Serialization.EnumMember(Value = "Green")]
        Green = 1,
        [System.Runtime.Serialization.EnumMember(Value = "Sky")]
        Sky = 2,
        [System.Runtime.Serialization.EnumMember(Value = "Yellow")]
        Yellow = 3,
        [System.Runtime.Serialization.EnumMember(Value = "Orange")]
        Orange = 4,
        [System.Runtime.Serialization.EnumMember(Value = "Purple")]
        Purple = 5,
        [System.Runtime.Serialization.EnumMember(Value = "Red")]
        Red = 6,
        [System.Runtime.Serialization.EnumMember(Value = "Lime")]
        Lime = 7,
        [System.Runtime.Serialization.EnumMember(Value = "Blue")]
        Blue = 8,
        [System.Runtime.Serialization.EnumMember(Value = "Silver")]
        Silver = 9,
        [System.Runtime.Serialization.EnumMember(Value = "Grey")]
        Grey = 10,
        [System.Runtime.Serialization.EnumMember(Value = "Black")]
        Black = 11,
        [System.Runtime.Serialization.EnumMember(Value = "Luminous")]
        Luminous = 12,
        [System.Runtime.Serialization.EnumMember(Value = "EnergyGreen")]
        EnergyGreen = 13,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum TransactionReason
    {
        [System.Runtime.Serialization.EnumMember(Value = "SettleOpenDebt")]
        SettleOpenDebt = 0,
        [System.Runtime.Serialization.EnumMember(Value = "TopUp")]
        TopUp = 1,
        [System.Runtime.Serialization.EnumMember(Value = "BindTokenByIban")]
        BindTokenByIban = 2,
        [System.Runtime.Serialization.EnumMember(Value = "BuyOvPas")]
        BuyOvPas = 3,
        [System.Runtime.Serialization.EnumMember(Value = "ValidateIbanForMiniApp")]
        ValidateIbanForMiniApp = 4,
        SettleDebt = SettleOpenDebt,
        Payment = SettleOpenDebt,
        RechargeBalance = TopUp,
        Loading = TopUp,
        IbanBinding = BindTokenByIban,
        OvpasPurchase = BuyOvPas,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum TransportType
    {
        [System.Runtime.Serialization.EnumMember(Value = "AIR")]
        AIR = 0,
        [System.Runtime.Serialization.EnumMember(Value = "BUS")]
        BUS = 1,
        [System.Runtime.Serialization.EnumMember(Value = "COACH")]
        COACH = 2,
        [System.Runtime.Serialization.EnumMember(Value = "FUNICULAR")]
        FUNICULAR = 3,
        [System.Runtime.Serialization.EnumMember(Value = "METRO")]
        METRO = 4,
        [System.Runtime.Serialization.EnumMember(Value = "RAIL")]
        RAIL = 5,
        [System.Runtime.Serialization.EnumMember(Value = "TROLLEYBUS")]
        TROLLEYBUS = 6,
        [System.Runtime.Serialization.EnumMember(Value = "TRAM")]
        TRAM = 7,
        [System.Runtime.Serialization.EnumMember(Value = "WATER")]
        WATER = 8,
        [System.Runtime.Serialization.EnumMember(Value = "CABLEWAY")]
        CABLEWAY = 9,
        [System.Runtime.Serialization.EnumMember(Value = "OTHER")]
        OTHER = 10,
        [System.Runtime.Serialization.EnumMember(Value = "TRAINFARESZONECOUPLED")]
        TrainFaresZoneCoupled = 11,
        Bus = BUS,
        Metro = METRO,
        Train = RAIL,
        Tram = TRAM,
        Ferry = WATER,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum TransportTypeEnum
    {
        [System.Runtime.Serialization.EnumMember(Value = "AIR")]
        AIR = 0,
        [System.Runtime.Serialization.EnumMember(Value = "BUS")]
        BUS = 1,
        [System.Runtime.Serialization.EnumMember(Value = "COACH")]
        COACH = 2,
        [System.Runtime.Serialization.EnumMember(Value = "FUNICULAR")]
        FUNICULAR = 3,
        [System.Runtime.Serialization.EnumMember(Value = "METRO")]
        METRO = 4,
        [System.Runtime.Serialization.EnumMember(Value = "RAIL")]
        RAIL = 5,
        [System.Runtime.Serialization.EnumMember(Value = "TROLLEYBUS")]
        TROLLEYBUS = 6,
        [System.Runtime.Serialization.EnumMember(Value = "TRAM")]
        TRAM = 7,
        [System.Runtime.Serialization.EnumMember(Value = "WATER")]
        WATER = 8,
        [System.Runtime.Serialization.EnumMember(Value = "CABLEWAY")]
        CABLEWAY = 9,
        [System.Runtime.Serialization.EnumMember(Value = "OTHER")]
        OTHER = 10,
        [System.Runtime.Serialization.EnumMember(Value = "TRAINFARESZONECOUPLED")]
        TrainFaresZoneCoupled = 11,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
    public enum TripStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = "Unspecified")]
        Unspecified = 0,
        [System.Runtime.Serialization.EnumMember(Value = "COMPLETE")]
        COMPLETE = 1,
        [System.Runtime.Serialization.EnumMember(Value = "CORRECTED")]
        CORRECTED = 2,
        [System.Runtime.Serialization.EnumMember(Value = "CKIEXPECTED")]
        CKIEXPECTED = 3,
        [System.Runtime.Serialization.EnumMember(Value = "CKOEXPECTED")]
        CKOEXPECTED = 4,
        [System.Runtime.Serialization.EnumMember(Value = "CKIMISSING")]
        CKIMISSING = 5,
        [System.Runtime.Serialization.EnumMember(Value = "CKOMISSING")]
        CKOMISSING = 6,
        [System.Runtime.Serialization.EnumMember(Value = "ISNPENDING")]
        ISNPENDING = 7,
        [System.Runtime.Serialization.EnumMember(Value = "ISNONLY")]
        ISNONLY = 8,
        Completed = COMPLETE,
        Corrected = CORRECTED,
        CheckInExpected = CKIEXPECTED,
        CheckOutExpected = CKOEXPECTED,
        CheckInMissing = CKIMISSING,
        CheckOutMissing = CKOMISSING,
        InProgress = CKOEXPECTED,
        CheckOut = CKOEXPECTED,
    }
}
