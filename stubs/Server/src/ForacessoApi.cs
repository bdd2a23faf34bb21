// Stands in for the Foracesso visitor-access REST API that the Foracesso sync plug-in calls:
// password-grant sign-in, access points, card checks and visits, kept in memory and served by the
// central server stand-in under its own prefix (foracesso/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CentralServerStandIn
{
    public sealed class ForacessoApi
    {
        public const string Prefix = "foracesso/";

        private readonly object _lock = new object();
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly List<JObject> _locais = new List<JObject>();
        private readonly HashSet<string> _cartoes = new HashSet<string>();
        private readonly Dictionary<string, JObject> _visitas = new Dictionary<string, JObject>();

        /// <summary>The client (Basic credentials of the token request) and the user of the password grant.</summary>
        public string ClientId { get; } = "norvilio";
        public string ClientSecret { get; } = "norvilio-segredo";
        public string User { get; } = "foracesso";
        public string Password { get; } = "foracesso";

        /// <summary>The visits stored, by hashID.</summary>
        public Dictionary<string, JObject> Visitas { get { lock (_lock) return _visitas.ToDictionary(v => v.Key, v => (JObject)v.Value.DeepClone()); } }

        /// <summary>
        /// Stand-in only: adds access points ({loca_ID, loca_NOME}), the cards issued to the site and
        /// visits already registered.
        /// </summary>
        public void Load(JObject data)
        {
            lock (_lock)
            {
                foreach (var local in (data["locais"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    _locais.RemoveAll(l => (int)l["loca_ID"] == (int)local["loca_ID"]);
                    _locais.Add(new JObject { ["loca_ID"] = local["loca_ID"], ["loca_NOME"] = local["loca_NOME"] });
                }
                foreach (var cartao in data["cartoes"] as JArray ?? new JArray())
                    _cartoes.Add((string)cartao);
                foreach (var visita in (data["visitas"] as JArray ?? new JArray()).OfType<JObject>())
                    SaveVisita(visita, out _);
            }
        }

        /// <summary>Answers a request under the prefix; false for any other request.</summary>
        public bool TryHandle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimStart('/');
            if (!path.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
                return false;
            var body = CentralServer.ReadBody(context.Request);
            int status;
            string answer;
            try
            {
                lock (_lock)
                    answer = JsonConvert.SerializeObject(Route(context.Request, path.Substring(Prefix.Length).Trim('/').ToLowerInvariant(), body, out status));
            }
            catch (Exception e)
            {
                status = 400;
                answer = JsonConvert.SerializeObject(new { mensagem = e.Message });
            }
            CentralServer.Answer(context, status, answer);
            return true;
        }

        private object Route(HttpListenerRequest req, string path, string body, out int status)
        {
            status = 200;
            var route = req.HttpMethod + " " + path;
            if (route == "POST oauth/token")
                return Token(req.Headers["Authorization"], CentralServer.Form(body), out status);
            if (route == "POST stub/data")
            {
                Load(JObject.Parse(body));
                return true;
            }

            var auth = (req.Headers["Authorization"] ?? "").Split(new[] { ' ' }, 2);
            if (auth.Length < 2 || !auth[0].Equals("bearer", StringComparison.OrdinalIgnoreCase) || !_tokens.Contains(auth[1].Trim()))
            {
                status = 401;
                return new { error = "invalid_token", error_description = "Token de acesso inválido." };
            }

            switch (route)
            {
                case "GET localacesso":
                    return _locais;
                case "POST consultaidentificacao":
                    var identificacao = (string)JObject.Parse(body)["identificacao"];
                    // The state of the card goes in the body: 400 not issued here, 409 held by a
                    // visit, 200 free.
                    var holder = _visitas.Values.FirstOrDefault(v => (string)v["identificacao"] == identificacao);
                    var code = !_cartoes.Contains(identificacao ?? "") ? "400" : holder != null ? "409" : "200";
                    return new { identificacao, status = code, podeAssociar = code == "400" ? "N" : "S" };
                case "POST visita":
                    return SaveVisita(JObject.Parse(body), out status);
            }
            status = 404;
            return new { mensagem = $"Recurso não encontrado: {path}" };
        }

        private object Token(string authorization, Dictionary<string, string> form, out int status)
        {
            var basic = authorization != null && authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)
                ? Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())) : null;
            if (basic != $"{ClientId}:{ClientSecret}")
            {
                status = 401;
                return new { error = "invalid_client", error_description = "Credenciais do cliente inválidas." };
            }
            string Field(string name) => form.TryGetValue(name, out var value) ? value : null;
            if (Field("grant_type") != "password" || Field("username") != User || Field("password") != Password)
            {
                status = 400;
                return new { error = "invalid_grant", error_description = "Usuário ou senha inválidos." };
            }
            status = 200;
            var token = Guid.NewGuid().ToString();
            // Tokens are kept for the whole life of the process and never expire, unlike a real
            // OAuth 2.0 server, which stops accepting a token once the expires_in seconds it
            // announced have passed; a test that waits will never see a 401 for an old token here.
            _tokens.Add(token);
            return new { access_token = token, token_type = "bearer", expires_in = 43199, scope = "read write", jti = Guid.NewGuid().ToString() };
        }

        /// <summary>
        /// Registers the visit by its hashID, taking its card from any other visit; the card must be
        /// issued here and every access point must exist.
        /// </summary>
        private object SaveVisita(JObject visita, out int status)
        {
            var hashId = (string)visita["hashID"];
            var identificacao = (string)visita["identificacao"];
            var locais = (visita["localAcesso"] as JArray ?? new JArray()).Select(l => (int)l).ToList();
            var erro = string.IsNullOrWhiteSpace(hashId) || string.IsNullOrWhiteSpace((string)visita["nome"]) ? "hashID e nome são obrigatórios."
                : !_cartoes.Contains(identificacao ?? "") ? $"Identificação {identificacao} inválida."
                : locais.Count == 0 ? "Informe ao menos um local de acesso."
                : locais.Where(id => !_locais.Any(l => (int)l["loca_ID"] == id)).Select(id => $"Local de acesso {id} inexistente.").FirstOrDefault()
                ?? (visita["validade"]?.Type == JTokenType.String && !DateTime.TryParseExact((string)visita["validade"], "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out _)
                    ? "Validade deve estar no formato yyyy-MM-dd." : null);
            if (erro != null)
            {
                status = 400;
                return new { mensagem = erro };
            }
            foreach (var other in _visitas.Values.Where(v => (string)v["identificacao"] == identificacao && (string)v["hashID"] != hashId))
                other["identificacao"] = null;
            status = 200;
            var saved = new JObject
            {
                ["hashID"] = hashId, ["nome"] = visita["nome"], ["identificacao"] = identificacao, ["validade"] = visita["validade"],
                ["localAcesso"] = new JArray(locais.Select(l => l.ToString())), ["status"] = "ATIVO",
                ["matriculaVisitacao"] = _visitas.TryGetValue(hashId, out var old) ? old["matriculaVisitacao"] : (_visitas.Count + 1).ToString(),
            };
            _visitas[hashId] = saved;
            return saved;
        }
    }
}
