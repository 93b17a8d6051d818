// Stands in for the transit back office: its whole state (loaded from seed.json) and the rules every answer
// is computed by. One lock guards it all; handlers call in under that lock.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace ObbeZo.Api.StandIn;

/// <summary>A rule refused the request: answered as a problem (or a bare status when Detail and Title are null).</summary>
public class Refusal(int status, string detail, string title = null, Dictionary<string, object> properties = null) : Exception(detail ?? title)
{
    public int Status { get; } = status;
    public string Detail { get; } = detail;
    public string Title { get; } = title;
    public Dictionary<string, object> Properties { get; } = properties;
}

public class BackOffice
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>Enum aliases the client may write instead of the EnumMember value.</summary>
    private static readonly Dictionary<string, string> Aliases = new()
    {
        ["Bus"] = "BUS", ["Metro"] = "METRO", ["Train"] = "RAIL", ["Tram"] = "TRAM", ["Ferry"] = "WATER",
        ["SettleDebt"] = "SettleOpenDebt", ["Payment"] = "SettleOpenDebt", ["RechargeBalance"] = "TopUp", ["Loading"] = "TopUp",
        ["IbanBinding"] = "BindTokenByIban", ["OvpasPurchase"] = "BuyOvPas"
    };

    public static string Canonical(string value) => value != null && Aliases.TryGetValue(value, out var canonical) ? canonical : value;

    public Seed Seed { get; }
    public Rules Rules => Seed.Rules;
    public DateTimeOffset Now => DateTimeOffset.Now;
    public Dictionary<string, Account> SignedIn { get; } = [];
    public Dictionary<Guid, TransactionRecord> Transactions { get; } = [];
    /// <summary>Security-gateway sessions (id → account) and the eTokens they gave out (eToken → PAN).</summary>
    public Dictionary<string, Account> GatewaySessions { get; } = [];
    public Dictionary<string, string> ETokens { get; } = [];
    /// <summary>Face-capture sessions: token → the user id it was given for, and the frame the phone captured under it.</summary>
    public Dictionary<string, (Guid UserId, byte[] Frame)> FaceCaptures { get; } = [];
    private long _nextTripId;

    public BackOffice()
    {
        // OBBEZO_SEED names another seed file (e.g. a copy of seed.json with other settings); without it the built-in seed.
        var seedFile = Environment.GetEnvironmentVariable("OBBEZO_SEED");
        using var stream = seedFile != null ? File.OpenRead(seedFile) : typeof(BackOffice).Assembly.GetManifestResourceStream("seed.json");
        Seed = JsonSerializer.Deserialize<Seed>(stream, Json);
        var today = new DateTimeOffset(DateTime.Today);
        foreach (var token in Seed.Accounts.SelectMany(a => a.Tokens).Concat(Seed.Cards))
        {
            foreach (var trip in token.Trips)
            {
                trip.CheckInTimestamp = today.AddDays(-trip.DaysAgo).Add(TimeSpan.Parse(trip.Time, CultureInfo.InvariantCulture));
                trip.Fare ??= FareOf(trip);
                _nextTripId = Math.Max(_nextTripId, trip.Id);
            }

            foreach (var payment in token.Payments)
            {
                payment.TransactionTimestamp = today.AddDays(-payment.DaysAgo).AddHours(20);
            }

            token.DebtPaymentTerm ??= token.Debt > 0 ? today.AddDays(14) : null;
        }
    }

    public Account FindAccount(string email) =>
        Seed.Accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));

    /// <summary>Signs an account in (creating it on sign-up; an e-mail that has one is refused) and returns a bearer token naming it: an unsigned JWT.</summary>
    public string SignIn(string email, bool signUp)
    {
        var account = FindAccount(email);
        if (account != null && signUp)
        {
            throw new Refusal(409, "AccountExists");
        }

        if (account == null && signUp && email?.Contains('@') == true)
        {
            // The new account has just accepted the current documents; nothing has changed for it yet.
            account = new Account { Email = email, SeenKeys = [.. Seed.DocumentUpdates.Concat(Seed.WhatIsNew).Select(i => i.Key)] };
            Seed.Accounts.Add(account);
        }

        if (account == null)
        {
            throw new Refusal(404, "UnknownAccount");
        }

        static string Part(object value) => Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(value)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var token = Part(new { alg = "none", typ = "JWT" }) + "." + Part(new Dictionary<string, object>
        {
            ["sub"] = account.Email,
            ["signInNames.emailAddress"] = account.Email,
            ["jti"] = Guid.NewGuid(),
            ["exp"] = Now.AddDays(1).ToUnixTimeSeconds()
        }) + ".";
        SignedIn[token] = account;
        return token;
    }

    public Token TokenByXtat(Account account, Guid xtat) =>
        account.Tokens.FirstOrDefault(t => t.Xtat == xtat) ?? throw new Refusal(404, null);

    public Token TokenByXbot(Account account, Guid xbot) =>
        account.Tokens.FirstOrDefault(t => t.Xbot == xbot) ?? throw new Refusal(404, null);

    public Stop StopOf(string privateCode) => Seed.Stops.FirstOrDefault(s => s.PrivateCode == privateCode);

    public int FareOf(TripRecord trip) => trip.CheckOut == null
        ? Rules.MissingCheckOutFare
        : Rules.BoardingFare + Rules.FarePerKm * Math.Abs(StopOf(trip.CheckOut).Km - StopOf(trip.CheckIn).Km);

    /// <summary>One page of a list from an offset cursor; the next cursor follows the last item.</summary>
    public object Page<T>(IEnumerable<T> items, string offset)
    {
        var all = items.ToList();
        var start = Math.Clamp(int.TryParse(offset, out var value) ? value : 0, 0, all.Count);
        var page = all.Skip(start).Take(Rules.PageSize).ToList();
        return new { Items = page, Offset = start + page.Count, EndOfListReached = start + page.Count >= all.Count };
    }

    /// <summary>Trips a missing check-out can be corrected to: the other stops of the check-in stop's organisation.</summary>
    public List<Stop> CorrectionStops(TripRecord trip)
    {
        var checkIn = StopOf(trip.CheckIn);
        return Seed.Stops.Where(s => checkIn != null && s.Organisation == checkIn.Organisation && s.PrivateCode != checkIn.PrivateCode).ToList();
    }

    public string CorrectableStatus(TripRecord trip) =>
        trip.Status is not ("CKOMISSING" or "CKIMISSING") ? "NotCorrectable"
        : !Rules.CorrectableTransports.Contains(trip.Transport) ? "NotSupported"
        : Now < CorrectionWindowStart(trip) ? "WaitingForLateTaps"
        : Now > trip.CheckInTimestamp.AddDays(Rules.CorrectionTermDays) ? "Expired"
        : CorrectionStops(trip).Count == 0 ? "NoStops"
        : "Correctable";

    public DateTimeOffset CorrectionWindowStart(TripRecord trip) => trip.CheckInTimestamp.AddHours(Rules.LateTapHours);

    /// <summary>Fills the missing stop, reprices the trip and keeps the old one as CorrectedFrom; every attempt on the card counts.</summary>
    public (int Remaining, TripRecord Trip) CorrectTrip(Token token, long tripId, string stopPrivateCode)
    {
        var trip = token.Trips.FirstOrDefault(t => t.Id == tripId) ?? throw new Refusal(404, null);
        var status = CorrectableStatus(trip);
        Refusal Bad(string detail, Dictionary<string, object> properties = null) => new(400, detail, null, properties);
        if (status == "NotCorrectable")
        {
            throw Bad("TripDoesNotHaveCorrectableStatus", new() { ["ActualTripStatus"] = trip.Status });
        }

        if (status == "NotSupported")
        {
            throw Bad("TripNotSupported");
        }

        if (status == "WaitingForLateTaps")
        {
            throw Bad("TripIsInLateTapWindow");
        }

        if (status == "Expired")
        {
            throw Bad("TripCorrectionTermExpired");
        }

        if (token.Trips.Sum(t => t.Attempts) >= Rules.MaxCorrectionAttempts)
        {
            throw Bad("TripCorrectionLimitExceeded", new() { ["TimeOfNextAllowedAttempt"] = (token.Trips.Max(t => t.LastAttempt) ?? Now).AddDays(1).ToString("O") });
        }

        trip.Attempts++;
        trip.LastAttempt = Now;
        var fixedStop = trip.Status == "CKOMISSING" ? trip.CheckIn : trip.CheckOut;
        if (stopPrivateCode == fixedStop)
        {
            throw Bad("TripCorrectionDuplicateTap");
        }

        if (CorrectionStops(trip).All(s => s.PrivateCode != stopPrivateCode))
        {
            throw Bad("InCorrectStopPrivateCode");
        }

        var original = trip.Copy();
        if (trip.Status == "CKOMISSING")
        {
            trip.CheckOut = stopPrivateCode;
        }
        else
        {
            trip.CheckIn = stopPrivateCode;
        }

        trip.Minutes = Math.Max(trip.Minutes, 5 + 2 * Math.Abs(StopOf(trip.CheckOut).Km - StopOf(trip.CheckIn).Km));
        trip.Fare = FareOf(trip);
        trip.Status = "CORRECTED";
        trip.CorrectedFrom = original;
        return (Rules.MaxCorrectionAttempts - token.Trips.Sum(t => t.Attempts), trip);
    }

    /// <summary>The account's trips in [from, to], minus excluded cards, transport types and (if asked) zero fares, newest first.</summary>
    public List<(Token Token, TripRecord Trip)> ExportTrips(Account account, DateTimeOffset? from, DateTimeOffset? to,
        IEnumerable<Guid> excludedXtats, IEnumerable<string> excludedTransports, bool zeroExcluded) =>
        account.Tokens.Where(t => excludedXtats?.Contains(t.Xtat) != true)
            .SelectMany(t => t.Trips.Select(trip => (Token: t, Trip: trip)))
            .Where(x => (from == null || x.Trip.CheckInTimestamp >= from) && (to == null || x.Trip.CheckInTimestamp < to.Value.Date.AddDays(1)))
            .Where(x => excludedTransports?.Select(Canonical).Contains(x.Trip.Transport) != true)
            .Where(x => !zeroExcluded || x.Trip.Fare != 0)
            .OrderByDescending(x => x.Trip.CheckInTimestamp)
            .ToList();

    /// <summary>A pending transaction and the provider page's URL for it.</summary>
    public string StartTransaction(HttpRequest request, TransactionRecord transaction)
    {
        transaction.OrderId = Guid.NewGuid();
        transaction.Status = "Pending";
        transaction.Account = request.HttpContext.Account();
        transaction.TransactionDate = Now;
        Transactions[transaction.OrderId] = transaction;
        return $"{request.BaseUrl()}provider/{transaction.OrderId}";
    }

    /// <summary>The rider paid or cancelled on the provider page; a paid transaction changes the account.</summary>
    public void FinishTransaction(TransactionRecord transaction, bool paid)
    {
        if (transaction.Status != "Pending")
        {
            return;
        }

        transaction.Status = paid ? "Success" : "Canceled";
        if (!paid)
        {
            return;
        }

        var token = transaction.Token;
        var paidTrips = token?.Trips.Where(t => t.Unpaid).Select(t => t.Id).ToList();
        switch (transaction.Reason)
        {
            case "TopUp":
                token.Balance += transaction.Amount;
                break;
            case "SettleOpenDebt":
                foreach (var trip in token.Trips)
                {
                    trip.Unpaid = false;
                }

                token.DebtPaymentTerm = null;
                token.TokenOnDenyListForBadDebt = false;
                break;
            case "BuyOvPas":
                token = NewToken(transaction.BuyOvPasType == "Physical" ? "PhysicalEmvClt" : "DigitalEmvClt", transaction.InitialOvPasBalance, false);
                token.CardNumber = transaction.BuyOvPasType == "Physical" ? null : Code(7);
                token.CardSequenceNumber = transaction.BuyOvPasType == "Physical" ? null : Code(4);
                token.Status = transaction.BuyOvPasType == "Physical" ? "OnStock" : "Active";
                transaction.Account.Tokens.Add(token);
                break;
            case "BindTokenByIban":
                token = NewToken("Emv", null, true);
                token.CardNumber = "IBAN " + transaction.Iban[^4..];
                token.Pan = transaction.Iban;
                transaction.Account.Tokens.Add(token);
                break;
        }

        transaction.Token = token;
        token.Payments.Add(new PaymentRecord
        {
            Id = transaction.OrderId.ToString(), Type = transaction.Reason switch { "SettleOpenDebt" => "Debtrecovery", "BindTokenByIban" => "AccountVerification", _ => "TopUp" },
            Amount = transaction.Amount, PaymentMethod = transaction.PaymentMethod, TransactionTimestamp = Now,
            TripIds = transaction.Reason == "SettleOpenDebt" ? paidTrips : []
        });
    }

    /// <summary>A card or sequence number in the characters an OV-pas prints (no B, I, O, 0, 1 or 8).</summary>
    private static string Code(int length) => new(Enumerable.Range(0, length).Select(_ => "ACDEFGHJKLMNPQRSTUVWXYZ234579"[Random.Shared.Next(29)]).ToArray());

    public Token NewToken(string mediumType, int? balance, bool provisional) => new()
    {
        Xtat = Guid.NewGuid(), Xbot = Guid.NewGuid(), MediumType = mediumType, Status = provisional ? "Provisional" : "Active",
        Balance = balance, IsProvisional = provisional, ExpirationDate = Now.AddYears(5),
        ProvisionalFinalTravelDate = provisional ? Now.Add(Seed.AppSettings.ProvisionalTokenTerm) : null,
        Personalization = new Personalization { Name = mediumType.EndsWith("EmvClt") ? "OV-pas" : "Bankpas", Color = "Sky", Medium = "PlasticCard" }
    };

    /// <summary>Moves a known card to the account, after the limits on linked cards.</summary>
    public Token Bind(Account account, Token card)
    {
        if (account.Tokens.Any(t => t.Xbot == card.Xbot))
        {
            throw new Refusal(400, "CardAlreadyAdded");
        }

        if (Seed.Accounts.Any(a => a.Tokens.Any(t => t.Xbot == card.Xbot)))
        {
            throw new Refusal(400, "CardAlreadyKnownInSystem");
        }

        CheckRoomForCard(account);
        Seed.Cards.Remove(card);
        account.Tokens.Add(card);
        card.Personalization ??= new Personalization { Name = card.MediumType.EndsWith("EmvClt") ? "OV-pas" : "Bankpas", Color = "Green", Medium = "PlasticCard" };
        return card;
    }

    public void CheckRoomForCard(Account account)
    {
        if (account.Tokens.Count(t => t.Status is not ("Retired" or "Inactive")) >= Seed.AppSettings.MaxLinkedCardsCount)
        {
            throw new Refusal(400, "MaxLinkedCardCountReached");
        }
    }

    /// <summary>A known card by a predicate, whether bound to an account or not.</summary>
    public Token KnownCard(Func<Token, bool> match) =>
        Seed.Accounts.SelectMany(a => a.Tokens).Concat(Seed.Cards).FirstOrDefault(match);

    /// <summary>The personal data encrypted for the caller's RSA key: an AES key under RSA-OAEP-SHA512, each field IV + AES-CBC.</summary>
    public object EncryptPersonalData(Token token, string publicKey)
    {
        var data = token.PersonalData ?? throw new Refusal(404, null);
        var ageDiscount = token.Products.FirstOrDefault(p => p.StartsWith("AgeDiscount"));
        using var rsa = RSA.Create();
        rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
        using var aes = Aes.Create();
        aes.KeySize = 256;
        aes.GenerateKey();
        string Field(byte[] plain)
        {
            aes.GenerateIV();
            return Convert.ToBase64String([.. aes.IV, .. aes.EncryptCbc(plain, aes.IV)]);
        }

        var limit = Rules.PersonalDataChangeLimit;
        return new
        {
            EncryptedEphemeralKey = Convert.ToBase64String(rsa.Encrypt(aes.Key, RSAEncryptionPadding.OaepSHA512)),
            Name = Field(Encoding.UTF8.GetBytes(data.Name)),
            Birthdate = Field(Encoding.UTF8.GetBytes(data.Birthdate)),
            PhotoData = Field(Convert.FromBase64String(data.Photo ?? string.Empty)),
            data.IsTagged,
            IsNameChangeLimitReached = data.NameChanges >= limit,
            IsBirthDateChangeLimitReached = data.BirthdateChanges >= limit,
            IsPhotoChangeLimitReached = data.PhotoChanges >= limit,
            AgeDiscountProfile = ageDiscount == null ? null : new { Name = Seed.Products[ageDiscount], ProfileId = ageDiscount }
        };
    }
}
