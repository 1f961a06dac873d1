// Stand-in for the missing sign-in service: the OpenID Connect endpoints that the client's OIDC library
// calls. It asks only for a username (an admin's email or a participant's username), with no password.
using System;
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace DizzyApp.Server
{
    public static class SignIn
    {
        private record SignedInUser(string Sub, string Name, string Role, string Nonce = null);

        private const string Cookie = "signin-user";
        private static readonly RSA Key = RSA.Create(2048);
        private static readonly ConcurrentDictionary<string, SignedInUser> Codes = new();
        private static readonly ConcurrentDictionary<string, SignedInUser> AccessTokens = new();

        public static void MapSignIn(this IEndpointRouteBuilder app, Store store)
        {
            static string Issuer(HttpRequest request) => $"{request.Scheme}://{request.Host}/";

            SignedInUser FindUser(string username)
            {
                lock (store)
                {
                    if (store.Admins.Any(a => string.Equals(a.Email, username, StringComparison.OrdinalIgnoreCase)))
                        return new SignedInUser(username, username, "Admin");
                    var participant = store.Participants.Select(p => p.Participant).FirstOrDefault(p =>
                        string.Equals(p.Username, username, StringComparison.OrdinalIgnoreCase));
                    return participant == null ? null : new SignedInUser(participant.UserId, participant.Username, "StudyParticipant");
                }
            }

            // Sends the browser back to the client with a one-time code for the signed-in user.
            IResult RedirectWithCode(IQueryCollection query, SignedInUser user)
            {
                var code = Base64Url.EncodeToString(RandomNumberGenerator.GetBytes(32));
                Codes[code] = user with { Nonce = query["nonce"] };
                // Unlike an OpenID Connect provider, this stub does not check redirect_uri against
                // the URIs registered for the client before it redirects.
                return Results.Redirect($"{query["redirect_uri"]}?code={code}&state={Uri.EscapeDataString(query["state"])}");
            }

            app.MapGet("/.well-known/openid-configuration", (HttpRequest request) =>
            {
                var issuer = Issuer(request);
                return Results.Json(new
                {
                    issuer,
                    authorization_endpoint = issuer + "connect/authorize",
                    token_endpoint = issuer + "connect/token",
                    userinfo_endpoint = issuer + "connect/userinfo",
                    end_session_endpoint = issuer + "connect/endsession",
                    jwks_uri = issuer + "connect/jwks",
                    response_types_supported = new[] { "code" },
                    subject_types_supported = new[] { "public" },
                    id_token_signing_alg_values_supported = new[] { "RS256" },
                    scopes_supported = new[] { "openid", "profile" },
                    code_challenge_methods_supported = new[] { "S256" }
                });
            });

            app.MapGet("/connect/jwks", () =>
            {
                var parameters = Key.ExportParameters(false);
                return Results.Json(new
                {
                    keys = new[]
                    {
                        new
                        {
                            kty = "RSA", use = "sig", alg = "RS256", kid = "stub",
                            n = Base64Url.EncodeToString(parameters.Modulus), e = Base64Url.EncodeToString(parameters.Exponent)
                        }
                    }
                });
            });

            // A silent sign-in (prompt=none) succeeds only for a browser that signed in before.
            app.MapGet("/connect/authorize", (HttpRequest request) =>
            {
                var user = request.Cookies[Cookie] is { } name ? FindUser(name) : null;
                if (user != null && request.Query["prompt"] != "login") return RedirectWithCode(request.Query, user);
                if (request.Query["prompt"] == "none")
                    return Results.Redirect($"{request.Query["redirect_uri"]}?error=login_required&state={Uri.EscapeDataString(request.Query["state"])}");
                return LoginForm(request.Query, null);
            });

            app.MapPost("/connect/authorize", async (HttpContext context) =>
            {
                var form = await context.Request.ReadFormAsync();
                var username = form["username"].ToString().Trim();
                var user = FindUser(username);
                if (user == null) return LoginForm(context.Request.Query, "Okänt användarnamn.");
                context.Response.Cookies.Append(Cookie, username, new CookieOptions { HttpOnly = true, SameSite = SameSiteMode.Lax });
                return RedirectWithCode(context.Request.Query, user);
            });

            app.MapPost("/connect/token", async (HttpContext context) =>
            {
                var form = await context.Request.ReadFormAsync();
                // Unlike a provider that follows PKCE, this stub exchanges a code without checking
                // a code_verifier, or the client_id and redirect_uri that the code was issued for.
                if (!Codes.TryRemove(form["code"].ToString(), out var user))
                    return Results.BadRequest(new { error = "invalid_grant" });
                var accessToken = Base64Url.EncodeToString(RandomNumberGenerator.GetBytes(32));
                AccessTokens[accessToken] = user;
                var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                var idToken = Jwt(new
                {
                    iss = Issuer(context.Request), sub = user.Sub, aud = form["client_id"].ToString(), iat = now,
                    exp = now + 3600, nonce = user.Nonce, name = user.Name, role = user.Role
                });
                return Results.Json(new
                {
                    id_token = idToken, access_token = accessToken, token_type = "Bearer", expires_in = 3600,
                    scope = "openid profile"
                });
            });

            app.MapGet("/connect/userinfo", (HttpRequest request) =>
                AccessTokens.TryGetValue(request.Headers.Authorization.ToString().Replace("Bearer ", ""), out var user)
                    ? Results.Json(new { sub = user.Sub, name = user.Name, role = user.Role })
                    : Results.Unauthorized());

            app.MapGet("/connect/endsession", (HttpContext context) =>
            {
                context.Response.Cookies.Delete(Cookie);
                var query = context.Request.Query;
                return Results.Redirect($"{query["post_logout_redirect_uri"]}?state={Uri.EscapeDataString(query["state"])}");
            });
        }

        private static IResult LoginForm(IQueryCollection query, string error) => Results.Content($"""
            <!DOCTYPE html>
            <html lang="sv"><head><meta charset="utf-8"><title>Logga in</title></head>
            <body style="font-family: sans-serif; max-width: 24rem; margin: 3rem auto">
            <h1>Logga in</h1>
            <p style="color: #c62828">{WebUtility.HtmlEncode(error)}</p>
            <form method="post" action="/connect/authorize{WebUtility.HtmlEncode(QueryString.Create(query).ToString())}">
            <label>Användarnamn eller e-post <input name="username" autofocus required></label>
            <button type="submit">Logga in</button>
            </form></body></html>
            """, "text/html; charset=utf-8");

        private static string Jwt(object payload)
        {
            var header = Base64Url.EncodeToString(Encoding.UTF8.GetBytes("""{"alg":"RS256","typ":"JWT","kid":"stub"}"""));
            var body = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(payload));
            var signature = Key.SignData(Encoding.ASCII.GetBytes(header + "." + body), HashAlgorithmName.SHA256,
                RSASignaturePadding.Pkcs1);
            return $"{header}.{body}.{Base64Url.EncodeToString(signature)}";
        }
    }
}
