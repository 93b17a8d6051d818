// Stands in for the transit back office: the passenger account and its cards (transit accounts, tokens, binding,
// OV-pas orders), personal account data, app config and notification preferences.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;

namespace ObbeZo.Api.StandIn;

public static class AccountRoutes
{
    public record EmailRequest(string Email);
    public record OrderRequest(Guid OrderId, bool IsTestToken);
    public record EndTokenRequest(Guid Xtat, string EndTokenReason);
    public record WithdrawBalanceRequest(int Amount, string Iban, string Name);
    public record NameRecord(string Initials, string Prefix, string LastName);
    public record BirthdateRecord(DateTime Birthdate);
    public record PhotoRecord(string ImageAsBase64, string Hash);
    public record PersonalDataRequest(NameRecord Name, BirthdateRecord Birthdate, PhotoRecord Photo);
    public record PhotoRequest(string Token, Guid UserId);
    public record Installation(string InstallationId, string PushChannel);
    public record PreferenceItem(string NotificationType, bool Enabled, List<XbotItem> Tokens);
    public record XbotItem(Guid Xbot, bool Enabled);
    public record PreferencesRequest(List<PreferenceItem> Preferences);

    public static object TokenSummary(Token token) => new { token.Xbot, token.MediumType, token.Status, token.Personalization };

    public static object Summary(Token token) => new
    {
        token.Xtat, token.Xbot, token.MediumType, token.Status, token.Balance, token.Debt, token.TraveledToday, token.CardNumber,
        token.CardSequenceNumber, token.ExpirationDate, token.DebtPaymentTerm, token.ProvisionalFinalTravelDate, token.IsProvisional,
        token.TokenOnDenyListForBadDebt, token.Personalization,
        PersonalAccountData = new { IsTagged = token.PersonalData?.IsTagged ?? false, IsAvailable = token.PersonalData != null }
    };

    private static object Bound(Token token) => new { token.Xbot, token.MediumType, DefaultTokenPersonalization = token.Personalization };

    private static string Characters(string text) => new((text ?? string.Empty).Where(char.IsLetterOrDigit).Select(char.ToUpperInvariant).ToArray());

    public static void Map(RouteGroupBuilder api, BackOffice office)
    {

        api.MapGet("transit-accounts", (HttpContext context) =>
            context.Account().Tokens.OrderBy(t => t.Personalization?.Order ?? int.MaxValue).Select(Summary));

        api.MapPost("transit-accounts/google-ov-pas", (HttpContext context, OrderRequest request) =>
        {
            var transaction = office.Transactions.GetValueOrDefault(request.OrderId);
            if (transaction?.Account != context.Account() || transaction.Reason != "BuyOvPas")
            {
                throw new Refusal(404, null);
            }

            return new { Opc = transaction.Status == "Success" ? $"OPC{transaction.Token.Xbot:N}"[..16].ToUpperInvariant() : string.Empty };
        });

        api.MapPost("transit-accounts/physical-ov-pas", (HttpContext context, JsonObject request) =>
        {
            var transaction = office.Transactions.GetValueOrDefault(Guid.Parse((string)request["OrderId"] ?? string.Empty));
            if (transaction?.Account != context.Account() || transaction.BuyOvPasType != "Physical")
            {
                throw new Refusal(404, null);
            }

            context.Account().Orders.Add(request);
            return new { };
        });

        api.MapGet("tokens/{xbot:guid}/details", (HttpContext context, Guid xbot) =>
        {
            var token = office.TokenByXbot(context.Account(), xbot);
            return new { token.Debt, DebtTrips = token.Trips.Where(t => t.Unpaid).Select(t => TripRoutes.Trip(office, token, t)) };
        });

        api.MapPut("tokens/{xbot:guid}/personalization", (HttpContext context, Guid xbot, Personalization request) =>
        {
            var token = office.TokenByXbot(context.Account(), xbot);
            if (string.IsNullOrWhiteSpace(request.Name) || request.Name.Length > 20 || !request.Name.All(c => char.IsLetterOrDigit(c) || c is ' ' or '-' or '\''))
            {
                throw new Refusal(400, "InvalidCardName");
            }

            token.Personalization = new Personalization { Name = request.Name.Trim(), Color = request.Color, Medium = request.Medium, Order = token.Personalization?.Order };
            return new { token.Personalization.Name, token.Personalization.Color, token.Personalization.Medium };
        });

        api.MapPut("tokens/order", (HttpContext context, List<Guid> orderedXbots) =>
        {
            var tokens = context.Account().Tokens.OrderBy(t => orderedXbots.IndexOf(t.Xbot) is var i && i < 0 ? int.MaxValue : i).ToList();
            for (var i = 0; i < tokens.Count; i++)
            {
                tokens[i].Personalization ??= new Personalization();
                tokens[i].Personalization.Order = i;
            }

            return tokens.Select(t => t.Personalization);
        });

        api.MapGet("tokens/{xbot:guid}/open-trips-check", (HttpContext context, Guid xbot) =>
        {
            CheckNoOpenTrips(office.TokenByXbot(context.Account(), xbot));
            return Results.Ok();
        });

        api.MapPost("tokens/{xbot:guid}/withdraw-balance", (HttpContext context, Guid xbot, WithdrawBalanceRequest request) =>
        {
            var token = office.TokenByXbot(context.Account(), xbot);
            CheckNoOpenTrips(token);
            var settings = office.Seed.AppSettings.Other;
            if (request.Amount < settings["minimumBalanceWithdrawalAmountInCents"].GetInt32() || request.Amount > settings["maximumBalanceWithdrawalAmountInCents"].GetInt32())
            {
                throw new Refusal(400, "InvalidAmount");
            }

            if (request.Amount > (token.Balance ?? 0))
            {
                throw new Refusal(400, "InsufficientBalance");
            }

            // The balance goes to the bank account at once; the payments list shows it as a withdrawal.
            token.Balance -= request.Amount;
            token.Payments.Add(new PaymentRecord { Id = Guid.NewGuid().ToString(), Type = "Withdrawal", Amount = request.Amount, TransactionTimestamp = office.Now });
            return Results.Ok();
        });

        api.MapGet("tokens/{xtat:guid}/products", (HttpContext context, Guid xtat) =>
            office.TokenByXtat(context.Account(), xtat).Products.Select(p => new { Name = office.Seed.Products[p] }));

        api.MapGet("addresses", (int houseNumber, string postalCode) =>
        {
            var code = (postalCode ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            var address = office.Seed.Addresses.FirstOrDefault(a => (string)a["postalCode"] == code) ?? throw new Refusal(404, null);
            return new { Street = (string)address["street"], HouseNumber = houseNumber, PostalCode = code, City = (string)address["city"] };
        });

        api.MapPost("ov-pas/end-token-order", (HttpContext context, EndTokenRequest request) =>
        {
            var token = office.TokenByXtat(context.Account(), request.Xtat);
            CheckNoOpenTrips(token);
            token.Status = "Retired";
            return Results.Ok();
        });

        api.MapPost("security-gateway/pan-binding", (HttpRequest request) =>
        {
            var session = Guid.NewGuid().ToString("N");
            office.GatewaySessions[session] = request.HttpContext.Account();
            return Results.Json($"{request.BaseUrl()}gateway/{session}");
        });

        // Passenger account and binding cards to it.
        api.MapGet("passenger-account", (HttpContext context) => new { context.Account().Email });

        api.MapDelete("passenger-account", (HttpContext context, [FromBody] EmailRequest request) =>
        {
            var account = context.Account();
            if (!string.Equals(account.Email, request.Email, StringComparison.OrdinalIgnoreCase))
            {
                throw new Refusal(403, "EmailDoesNotMatch");
            }

            office.Seed.Accounts.Remove(account);
            office.Seed.Cards.AddRange(account.Tokens);
            foreach (var token in office.SignedIn.Where(s => s.Value == account).Select(s => s.Key).ToList())
            {
                office.SignedIn.Remove(token);
            }

            return Results.Ok();
        });

        api.MapDelete("passenger-account/transit-accounts/{xtat:guid}", (HttpContext context, Guid xtat) =>
        {
            var token = office.TokenByXtat(context.Account(), xtat);
            context.Account().Tokens.Remove(token);
            office.Seed.Cards.Add(token);
            return Results.Ok();
        });

        api.MapPost("passenger-account/ov-pas", (HttpContext context, string cardNumber, string cardSequenceNumber) =>
        {
            var card = office.KnownCard(t => t.MediumType.EndsWith("EmvClt") && Characters(t.CardNumber) == Characters(cardNumber) && t.CardSequenceNumber == Characters(cardSequenceNumber))
                ?? throw new Refusal(404, null);
            return Bound(office.Bind(context.Account(), card));
        });

        api.MapPost("passenger-account/pan", (HttpContext context, string eToken) =>
        {
            var card = office.ETokens.Remove(eToken ?? string.Empty, out var pan) ? office.KnownCard(t => t.Pan == pan) : null;
            return Bound(office.Bind(context.Account(), card ?? throw new Refusal(404, null)));
        });

        api.MapPost("passenger-account/payment-card", (HttpContext context, string serviceReferenceId, string amountInCents) =>
        {
            var card = office.KnownCard(t => t.Srfid != null && t.Srfid == serviceReferenceId?.ToUpperInvariant());
            if (card?.MediumType != "Emv" || card.LastTapAmount.ToString() != amountInCents)
            {
                throw new Refusal(404, "CardNotFound", null, new()
                {
                    ["BindPaymentCardBySrfidTerm"] = office.Seed.AppSettings.BindPaymentCardBySrfidTerm.ToString("c"),
                    ["ReasonIsMediumTypeIsNotEmv"] = (card != null && card.MediumType != "Emv") ? "true" : "false"
                });
            }

            return Bound(office.Bind(context.Account(), card));
        });

        // Personal account data, answered encrypted for the caller's key.
        api.MapGet("personal-account-data/{xtat:guid}", (HttpContext context, Guid xtat, string pemRsaPublicKey) =>
            office.EncryptPersonalData(office.TokenByXtat(context.Account(), xtat), pemRsaPublicKey));

        api.MapPost("personal-account-data/{xtat:guid}", (HttpContext context, Guid xtat, PersonalDataRequest request) =>
        {
            var token = office.TokenByXtat(context.Account(), xtat);
            if (token.PersonalData != null)
            {
                throw new Refusal(409, "PersonalAccountDataExists");
            }

            token.PersonalData = new PersonalData
            {
                Name = FullName(request.Name), Birthdate = request.Birthdate.Birthdate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Photo = request.Photo?.ImageAsBase64
            };
            return Results.Ok();
        });

        api.MapDelete("personal-account-data/{xtat:guid}", (HttpContext context, Guid xtat) =>
        {
            var token = office.TokenByXtat(context.Account(), xtat);
            token.PersonalData = token.PersonalData != null ? null : throw new Refusal(404, null);
            return Results.Ok();
        });

        api.MapPut("personal-account-data/{xtat:guid}/name", (HttpContext context, Guid xtat, NameRecord request) =>
            Change(office, context, xtat, d => d.NameChanges, d => { d.Name = FullName(request); d.NameChanges++; }));
        api.MapPut("personal-account-data/{xtat:guid}/birthdate", (HttpContext context, Guid xtat, BirthdateRecord request) =>
            Change(office, context, xtat, d => d.BirthdateChanges, d => { d.Birthdate = request.Birthdate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); d.BirthdateChanges++; }));
        api.MapPut("personal-account-data/{xtat:guid}/photo", (HttpContext context, Guid xtat, PhotoRecord request) =>
            Change(office, context, xtat, d => d.PhotoChanges, d => { d.Photo = request.ImageAsBase64; d.PhotoChanges++; }));

        api.MapGet("personal-account-data/photo-token", (Guid userId) =>
        {
            var token = Convert.ToHexString(Guid.NewGuid().ToByteArray());
            office.FaceCaptures[token] = (userId, null);
            return new { Token = token };
        });

        // The photo the face capture took under the token, once, for the user id the token was given for.
        api.MapPost("personal-account-data/photo", (PhotoRequest request) =>
            office.FaceCaptures.GetValueOrDefault(request.Token ?? string.Empty) is { Frame: not null } capture && capture.UserId == request.UserId
                && office.FaceCaptures.Remove(request.Token)
                ? Results.Json(new { Photo = Convert.ToBase64String(capture.Frame), Hash = Convert.ToHexString(SHA256.HashData(capture.Frame)) })
                : Results.NotFound());

        // App config: settings, flags, and the documents and what's-new items this account has not seen.
        api.MapGet("app-config", (HttpContext context) => new
        {
            office.Seed.AppSettings, office.Seed.Features,
            DocumentUpdates = office.Seed.DocumentUpdates.Where(d => !context.Account().SeenKeys.Contains(d.Key)),
            WhatIsNew = office.Seed.WhatIsNew.Where(d => !context.Account().SeenKeys.Contains(d.Key))
        });
        api.MapPut("app-config/whats-new/{key}", (HttpContext context, string key) => Seen(context, office.Seed.WhatIsNew, key));
        api.MapPut("app-config/document-updates/{key}", (HttpContext context, string key) => Seen(context, office.Seed.DocumentUpdates, key));

        // Notifications: device installations and preferences per notification type and card.
        api.MapPut("notifications/installations", (HttpContext context, Installation request) =>
        {
            context.Account().Installations.Remove(request.InstallationId);
            context.Account().Installations.Add(request.InstallationId);
            return Results.Ok();
        });
        api.MapDelete("notifications/installations/{installationId}", (HttpContext context, string installationId) =>
            context.Account().Installations.Remove(installationId) ? Results.Ok() : Results.NotFound());

        api.MapGet("notifications/preferences", (HttpContext context) => Preferences(context.Account()));

        api.MapPut("notifications/preferences", (HttpContext context, PreferencesRequest request) =>
        {
            var account = context.Account();
            account.Preferences = request.Preferences.Select(p => new NotificationPreference
            {
                NotificationType = p.NotificationType, Enabled = p.Enabled,
                Xbots = (p.Tokens ?? []).Where(t => t.Enabled).Select(t => t.Xbot).Where(x => account.Tokens.Any(t => t.Xbot == x)).ToList()
            }).ToList();
            return Preferences(account);
        });

        api.MapPut("notifications/preferences/{xbot:guid}", (HttpContext context, Guid xbot, PreferencesRequest request) =>
        {
            var account = context.Account();
            office.TokenByXbot(account, xbot);
            foreach (var item in request.Preferences)
            {
                var preference = account.Preferences.FirstOrDefault(p => string.Equals(p.NotificationType, item.NotificationType, StringComparison.OrdinalIgnoreCase));
                if (preference == null)
                {
                    account.Preferences.Add(preference = new NotificationPreference { NotificationType = item.NotificationType, Enabled = true });
                }

                preference.Xbots.Remove(xbot);
                if (item.Enabled)
                {
                    preference.Xbots.Add(xbot);
                }
            }

            return Preferences(account);
        });
    }

    private static void CheckNoOpenTrips(Token token)
    {
        if (token.Trips.Any(t => t.Status == "CKIEXPECTED"))
        {
            throw new Refusal(400, null, "Trips with expected check-in");
        }

        if (token.Trips.Any(t => t.Status == "CKOEXPECTED"))
        {
            throw new Refusal(400, null, "Trips with expected check-out");
        }
    }

    private static string FullName(NameRecord name) =>
        string.Join(' ', new[] { name.Initials, name.Prefix, name.LastName }.Where(p => !string.IsNullOrWhiteSpace(p)));

    private static IResult Change(BackOffice office, HttpContext context, Guid xtat, Func<PersonalData, int> changes, Action<PersonalData> change)
    {
        var data = office.TokenByXtat(context.Account(), xtat).PersonalData ?? throw new Refusal(404, null);
        if (changes(data) >= office.Rules.PersonalDataChangeLimit)
        {
            throw new Refusal(409, "Change limit reached");
        }

        change(data);
        return Results.Ok();
    }

    private static IResult Seen(HttpContext context, List<ConfigItem> items, string key)
    {
        if (items.All(i => i.Key != key))
        {
            return Results.NotFound();
        }

        context.Account().SeenKeys.Add(key);
        return Results.Ok();
    }

    private static object Preferences(Account account) => new
    {
        Preferences = account.Preferences.Select(p => new { p.NotificationType, p.Enabled, Tokens = account.Tokens.Select(t => new { t.Xbot, Enabled = p.Xbots.Contains(t.Xbot) }) }),
        TokenDetails = account.Tokens.Select(TokenSummary)
    };
}
