// Stands in for the transit back office: payment transactions (settled on the provider page, see Pages.cs),
// the payments list and receipts.
using System.Numerics;

namespace ObbeZo.Api.StandIn;

public static class PaymentRoutes
{
    public record TransactionRequest(string PaymentMethod, string Locale, int Amount, int InitialOvPasBalance, string BuyOvPasType, string Iban, int Csn);

    public static void Map(RouteGroupBuilder api, BackOffice office)
    {
        api.MapPost("tokens/{xbot:guid}/transactions/settle-debt", (HttpRequest http, Guid xbot, TransactionRequest request) =>
        {
            var token = office.TokenByXbot(http.HttpContext.Account(), xbot);
            CheckDebtSettleable(office, token);
            return Results.Json(office.StartTransaction(http, new TransactionRecord
            {
                Reason = "SettleOpenDebt", Token = token, Amount = token.Debt, PaymentMethod = request.PaymentMethod
            }));
        });

        api.MapGet("tokens/{xbot:guid}/transactions/settle-debt/allowed", (HttpContext context, Guid xbot) =>
        {
            try
            {
                CheckDebtSettleable(office, office.TokenByXbot(context.Account(), xbot));
                return true;
            }
            catch (Refusal refusal) when (refusal.Status == 400)
            {
                return false;
            }
        });

        api.MapPost("tokens/{xbot:guid}/transactions/recharge-balance", (HttpRequest http, Guid xbot, TransactionRequest request) =>
        {
            var token = office.TokenByXbot(http.HttpContext.Account(), xbot);
            var settings = office.Seed.AppSettings;
            if (!token.MediumType.EndsWith("EmvClt") || request.Amount < settings.OVpasMinTopUpBalanceAmountInCents || token.Balance + request.Amount > settings.OVpasMaxBalanceAmountInCents)
            {
                throw new Refusal(400, "InvalidAmount");
            }

            return Results.Json(office.StartTransaction(http, new TransactionRecord
            {
                Reason = "TopUp", Token = token, Amount = request.Amount, PaymentMethod = request.PaymentMethod
            }));
        });

        api.MapPost("transactions/buy-ov-pas", (HttpRequest http, TransactionRequest request) =>
        {
            office.CheckRoomForCard(http.HttpContext.Account());
            var settings = office.Seed.AppSettings;
            var price = request.BuyOvPasType == "Physical" ? settings.PhysicalOvPasPriceInCents : settings.DigitalOvPasPriceInCents;
            // The app sends the amount it charges (the OV-pas's price and its initial balance) as InitialOvPasBalance.
            return Results.Json(office.StartTransaction(http, new TransactionRecord
            {
                Reason = "BuyOvPas", Amount = request.InitialOvPasBalance, PaymentMethod = request.PaymentMethod,
                BuyOvPasType = request.BuyOvPasType, InitialOvPasBalance = request.InitialOvPasBalance - price
            }));
        });

        api.MapPost("transactions/iban-validation", (HttpRequest http, TransactionRequest request) =>
        {
            var iban = (request.Iban ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            var account = http.HttpContext.Account();
            if (iban.Length < 15 || !iban.All(char.IsLetterOrDigit)
                || BigInteger.Parse(string.Concat((iban[4..] + iban[..4]).Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()))) % 97 != 1
                || office.Seed.AppSettings.Other["ibanBindingAllowedBankIdentifiersList"].EnumerateArray().All(b => b.GetString() != iban[4..8]))
            {
                throw new Refusal(400, "UnsupportedIban");
            }

            // An account number already linked: to this account, or to another one.
            var holder = office.Seed.Accounts.FirstOrDefault(a => a.Tokens.Any(t => t.Pan == iban));
            if (holder != null)
            {
                throw new Refusal(400, holder == account ? "CardAlreadyAdded" : "CardAlreadyKnownInSystem");
            }

            office.CheckRoomForCard(account);
            return Results.Json(office.StartTransaction(http, new TransactionRecord
            {
                Reason = "BindTokenByIban", Amount = 1, PaymentMethod = "Ideal", Iban = iban
            }));
        });

        api.MapGet("transactions/{orderId:guid}", (HttpContext context, Guid orderId, string transactionReason) =>
        {
            var transaction = office.Transactions.GetValueOrDefault(orderId);
            if (transaction?.Account != context.Account() || (!string.IsNullOrEmpty(transactionReason) && BackOffice.Canonical(transactionReason) != transaction.Reason))
            {
                throw new Refusal(404, null);
            }

            if (transaction.ConfirmAfterReads > 0 && --transaction.ConfirmAfterReads == 0)
            {
                office.FinishTransaction(transaction, true);
            }

            return new
            {
                transaction.Status, transaction.Reason, OrderId = transaction.OrderId.ToString(), transaction.Amount, transaction.TransactionDate,
                InvoiceId = transaction.Status == "Success" ? $"INV-{transaction.OrderId.ToString()[..8].ToUpperInvariant()}" : null,
                transaction.PaymentMethod, PaymentMethodBrand = transaction.PaymentMethod == "CreditCard" ? CardBrand(transaction.CardNumber) : "iDEAL",
                Token = transaction.Token == null ? null : AccountRoutes.TokenSummary(transaction.Token),
                InitialOvPasBalance = transaction.Reason == "BuyOvPas" ? transaction.InitialOvPasBalance : (int?)null, transaction.BuyOvPasType
            };
        });

        api.MapGet("tokens/{xtat:guid}/payments", (HttpContext context, Guid xtat, string offset) =>
        {
            var token = office.TokenByXtat(context.Account(), xtat);
            return office.Page(token.Payments.OrderByDescending(p => p.TransactionTimestamp).Select(p => Summary(token, p)), offset);
        });

        api.MapGet("tokens/{xbot:guid}/payments/{paymentId}/receipt", (HttpContext context, Guid xbot, string paymentId) =>
        {
            var token = office.TokenByXbot(context.Account(), xbot);
            var payment = token.Payments.FirstOrDefault(p => p.Id == paymentId) ?? throw new Refusal(404, null);
            var trips = token.Trips.Where(t => payment.TripIds.Contains(t.Id)).ToList();
            return new
            {
                Token = AccountRoutes.TokenSummary(token), Payments = new[] { Summary(token, payment) },
                Trips = trips.Select(t => TripRoutes.CroTripDetails(office, token, t)),
                TotalPaid = payment.Amount, TotalTravelCosts = trips.Sum(t => t.Fare ?? 0), GrandTotal = payment.Amount
            };
        });
    }

    /// <summary>A payment as the payments list and a receipt show it; trip payments carry the card's service reference id.</summary>
    private static object Summary(Token token, PaymentRecord payment) => new
    {
        payment.Id, token.Xbot, PaymentType = payment.Type, payment.Amount, payment.TransactionTimestamp,
        Description = payment.Type switch { "Trip" => $"Trips ({payment.TripIds.Count})", "TopUp" => "Top-up", "Debtrecovery" => "Open amount", "AccountVerification" => "Account verification", _ => payment.Type },
        ServiceReferenceId = payment.Type == "Trip" ? token.Srfid : null
    };

    /// <summary>The brand of the card number the rider entered on the provider page, by its first digits.</summary>
    private static string CardBrand(string cardNumber) => new string((cardNumber ?? string.Empty).Where(char.IsDigit).ToArray()) switch
    {
        ['4', ..] => "Visa",
        ['5', >= '1' and <= '5', ..] or ['2', >= '2' and <= '7', ..] => "Mastercard",
        ['5' or '6', ..] => "Maestro",
        _ => null
    };

    private static void CheckDebtSettleable(BackOffice office, Token token)
    {
        if (token.Debt == 0)
        {
            throw new Refusal(400, "NoDebtOnToken");
        }

        if (token.Trips.Any(t => t.Status is "CKIEXPECTED" or "CKOEXPECTED" || t.CheckInTimestamp > office.Now.AddMinutes(-30)))
        {
            throw new Refusal(400, "RecentTapsOnToken");
        }

        if (token.DebtPaymentTerm == null)
        {
            throw new Refusal(400, "NotAbleToDeterminePaymentTermForDebt");
        }

        if (token.DebtPaymentTerm < office.Now)
        {
            var term = token.DebtPaymentTerm.Value - token.Trips.Where(t => t.Unpaid).Min(t => t.CheckInTimestamp);
            throw new Refusal(400, "DebtPaymentTermExpired", null, new() { ["PaymentTerm"] = term.ToString("c") });
        }
    }
}
