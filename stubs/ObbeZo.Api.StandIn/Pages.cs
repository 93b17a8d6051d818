// Stands in for the transit back office's outside parties: the sign-in service, the payment provider's page,
// the security gateway's card page, the face-capture server and the disruption-notices file. Return links to the app:
//   obbezo://payment?orderId={orderId}&reason={TransactionReason}&status={Success|Canceled}
//   obbezo://securitygateway?eToken={eToken}   or   obbezo://securitygateway?error={InvalidCardNumber|CardRefused|UnknownCard|Canceled}
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;

namespace ObbeZo.Api.StandIn;

public static class Pages
{
    public record SignInRequest(string Email);

    public static void Map(WebApplication app, BackOffice office)
    {
        // Sign-in service: an account per e-mail; sign-up creates it. The answer's token names the account.
        app.MapPost("signin", (SignInRequest request) => new { AccessToken = office.SignIn(request.Email, false), request.Email });
        app.MapPost("signup", (SignInRequest request) => new { AccessToken = office.SignIn(request.Email, true), request.Email });

        // Payment provider: a pending transaction is paid or cancelled here, then the browser returns to the app.
        app.MapGet("provider/{orderId:guid}", (Guid orderId) =>
        {
            var transaction = Transaction(office, orderId);
            return Html($"Payment {transaction.Reason}",
                $"<p>Amount: &euro; {transaction.Amount / 100m:0.00} ({transaction.PaymentMethod})</p><p>Status: {transaction.Status}</p>" +
                (transaction.PaymentMethod == "CreditCard" ? "<form method=\"post\"><input name=\"cardNumber\" inputmode=\"numeric\"/><button name=\"action\" value=\"complete\">pay</button></form>" : string.Empty) +
                $"<p><a href=\"/provider/{orderId}/pay\">pay</a></p><p><a href=\"/provider/{orderId}/cancel\">cancel</a></p>");
        });
        IResult Finish(Guid orderId, string action)
        {
            var transaction = action is "pay" or "cancel" ? Transaction(office, orderId) : throw new Refusal(404, null);
            office.FinishTransaction(transaction, action == "pay");
            return Results.Redirect($"{StandInBackend.AppLink}payment?orderId={orderId}&reason={transaction.Reason}&status={transaction.Status}");
        }

        app.MapGet("provider/{orderId:guid}/{action}", Finish);

        // The phone's browser posts a page's form with action=complete|cancel (and a credit card's cardNumber); confirm=later leaves it pending.
        app.MapPost("provider/{orderId:guid}", (Guid orderId, [FromForm] string action, [FromForm] string confirm, [FromForm] string cardNumber) =>
        {
            Transaction(office, orderId).CardNumber = cardNumber;
            if (action == "complete" && confirm == "later")
            {
                // The bank confirms later: the link back finds the payment pending, the status request after it paid.
                Transaction(office, orderId).ConfirmAfterReads = 2;
                return Results.Redirect($"{StandInBackend.AppLink}payment?orderId={orderId}&reason={Transaction(office, orderId).Reason}&status=Pending");
            }

            return Finish(orderId, action == "complete" ? "pay" : "cancel");
        }).DisableAntiforgery();

        // Security gateway: the rider types the card number; a known card yields an eToken for PAN binding.
        app.MapGet("gateway/{session}", (string session, string cardNumber) =>
            !office.GatewaySessions.ContainsKey(session) ? Results.NotFound()
            : cardNumber == null ? Html("Card number", "<form method=\"post\"><input name=\"cardNumber\" inputmode=\"numeric\"/><button name=\"action\" value=\"complete\">continue</button><button name=\"action\" value=\"cancel\">cancel</button></form>")
            : Gateway(office, session, cardNumber));
        app.MapPost("gateway/{session}", (string session, [FromForm] string cardNumber, [FromForm] string action) =>
            !office.GatewaySessions.ContainsKey(session) ? Results.NotFound()
            : action == "cancel" ? Results.Redirect($"{StandInBackend.AppLink}securitygateway?error=Canceled")
            : Gateway(office, session, cardNumber)).DisableAntiforgery();

        // Face-capture server: the phone's face-capture SDK sends the frame it took under a token the back office gave out.
        app.MapPost("face-capture/{token}", async (string token, HttpRequest request) =>
        {
            if (!office.FaceCaptures.TryGetValue(token, out var capture))
            {
                return Results.NotFound();
            }

            using var frame = new MemoryStream();
            await request.Body.CopyToAsync(frame);
            office.FaceCaptures[token] = (capture.UserId, frame.ToArray());
            return Results.Ok();
        });

        // Disruption notices: GET {DisruptionUrl}{DisruptionFilePath} with the file named after a channel, e.g. notices/ObbeZoApp.json.
        app.MapGet("notices/{channel}.json", (string channel) =>
        {
            var notices = office.Seed.Notices.Where(n => n["Channel"].AsArray().Any(c => (string)c == channel)).Select(n => n.DeepClone());
            return notices.Any() ? Results.Text(new JsonArray([.. notices]).ToJsonString(), "application/json") : Results.NotFound();
        });
    }

    private static TransactionRecord Transaction(BackOffice office, Guid orderId) =>
        office.Transactions.GetValueOrDefault(orderId) ?? throw new Refusal(404, null);

    private static IResult Gateway(BackOffice office, string session, string cardNumber)
    {
        office.GatewaySessions.Remove(session);
        var digits = new string((cardNumber ?? string.Empty).Where(char.IsDigit).ToArray());
        var luhn = digits.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d) % 10 == 0;
        var error = digits.Length < 12 || !luhn ? "InvalidCardNumber"
            : office.Rules.RefusedBankIdentifiers.Any(digits.StartsWith) ? "CardRefused"
            : office.KnownCard(t => t.Pan == digits) == null ? "UnknownCard"
            : null;
        if (error != null)
        {
            return Results.Redirect($"{StandInBackend.AppLink}securitygateway?error={error}");
        }

        var eToken = Convert.ToHexString(Guid.NewGuid().ToByteArray());
        office.ETokens[eToken] = digits;
        return Results.Redirect($"{StandInBackend.AppLink}securitygateway?eToken={eToken}");
    }

    private static IResult Html(string title, string body) => Results.Content(
        $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1>{body}</body></html>",
        "text/html");
}
