// Stands in for the W-Access access-control REST API that the W-Access sync plug-in calls:
// cardholders and cards kept in memory, served by the central server stand-in under its own
// prefix (waccess/). Bodies are the W-Access models (WAccessAPIModels).
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WAccessAPI.Models;

namespace CentralServerStandIn
{
    public sealed class WAccessApi
    {
        public const string Prefix = "waccess/";

        private readonly object _lock = new object();
        private readonly SortedDictionary<int, Cardholder> _cardholders = new SortedDictionary<int, Cardholder>();
        private readonly SortedDictionary<int, Card> _cards = new SortedDictionary<int, Card>();
        private int _lastChId, _lastCardId;

        /// <summary>The account that the header WAccessAuthentication must name as user:password.</summary>
        public string User { get; set; } = "waccess";
        public string Password { get; set; } = "waccess";

        public List<Cardholder> Cardholders { get { lock (_lock) return Copy(_cardholders.Values.ToList()); } }
        public List<Card> Cards { get { lock (_lock) return Copy(_cards.Values.ToList()); } }

        /// <summary>
        /// Stand-in only: stores cards and cardholders as given (a zero id gets the next one), so a
        /// sync finds the cards that the site has issued.
        /// </summary>
        public void Load(IEnumerable<Cardholder> cardholders, IEnumerable<Card> cards)
        {
            lock (_lock)
            {
                foreach (var ch in cardholders ?? new Cardholder[0])
                {
                    _cardholders[ch.CHID = ch.CHID > 0 ? ch.CHID : _lastChId + 1] = Copy(ch);
                    _lastChId = Math.Max(_lastChId, ch.CHID);
                }
                foreach (var card in cards ?? new Card[0])
                {
                    _cards[card.CardID = card.CardID > 0 ? card.CardID : _lastCardId + 1] = Copy(card);
                    _lastCardId = Math.Max(_lastCardId, card.CardID);
                }
            }
        }

        /// <summary>Answers a request under the prefix; false for any other request.</summary>
        public bool TryHandle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimStart('/');
            if (!path.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
                return false;
            var segs = path.Substring(Prefix.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var body = CentralServer.ReadBody(context.Request);
            int status;
            string answer;
            try
            {
                lock (_lock)
                    answer = JsonConvert.SerializeObject(Route(context.Request, segs, body, out status));
            }
            catch (Exception e)
            {
                status = 400;
                answer = JsonConvert.SerializeObject(Error(e.Message));
            }
            CentralServer.Answer(context, status, answer);
            return true;
        }

        private object Route(HttpListenerRequest req, string[] segs, string body, out int status)
        {
            status = 200;
            if (req.HttpMethod == "POST" && string.Join("/", segs).Equals("stub/data", StringComparison.OrdinalIgnoreCase))
            {
                var data = JObject.Parse(body);
                Load(data["Cardholders"]?.ToObject<List<Cardholder>>(), data["Cards"]?.ToObject<List<Card>>());
                return true;
            }
            if (req.Headers["WAccessAuthentication"] != $"{User}:{Password}")
            {
                status = 401;
                return Error("Invalid WAccessAuthentication credentials.");
            }
            if (!int.TryParse(req.Headers["WAccessUtcOffset"], out var offset))
            {
                status = 400;
                return Error("The WAccessUtcOffset header must give the client's offset from UTC in minutes.");
            }
            var route = req.HttpMethod + " " + string.Join("/", segs.Select((s, i) => i == 2 || i == 4 ? "{id}" : s.ToLowerInvariant()));
            int Id(int i) => int.TryParse(segs[i], out var id) ? id : 0;

            switch (route)
            {
                case "GET v1/cardholders":
                    var offsetRows = int.TryParse(req.QueryString["offset"], out var o) ? o : 0;
                    var limit = int.TryParse(req.QueryString["limit"], out var l) ? l : int.MaxValue;
                    return _cardholders.Values.Skip(offsetRows).Take(limit).ToList();
                case "POST v1/cardholders":
                case "PUT v1/cardholders":
                    var ch = JsonConvert.DeserializeObject<Cardholder>(body);
                    var invalid = Invalid(ch);
                    if (invalid != null || (req.HttpMethod == "PUT" && !_cardholders.ContainsKey(ch.CHID)))
                    {
                        status = invalid != null ? 400 : 404;
                        return Error(invalid ?? $"Cardholder {ch?.CHID} not found.");
                    }
                    if (req.HttpMethod == "POST")
                    {
                        ch.CHID = ++_lastChId;
                        status = 201;
                    }
                    // Times without a value are stamped in the client's local time.
                    ch.LastModifDateTime = ch.LastModifDateTime ?? DateTime.UtcNow.AddMinutes(offset);
                    return _cardholders[ch.CHID] = ch;
                case "DELETE v1/cardholders/{id}":
                    if (!_cardholders.Remove(Id(2)))
                        return NotFound(out status, $"Cardholder {segs[2]} not found.");
                    foreach (var card in _cards.Values.Where(c => c.CHID == Id(2)))
                        card.CHID = null;
                    return true;
                case "GET v1/cards":
                    return _cards.Values.ToList();
                case "GET v1/cardholders/{id}/cards":
                    if (!_cardholders.ContainsKey(Id(2)))
                        return NotFound(out status, $"Cardholder {segs[2]} not found.");
                    return _cards.Values.Where(c => c.CHID == Id(2)).ToList();
                case "POST v1/cardholders/{id}/cards":
                    var given = JsonConvert.DeserializeObject<Card>(body);
                    if (!_cardholders.ContainsKey(Id(2)))
                        return NotFound(out status, $"Cardholder {segs[2]} not found.");
                    if (given == null || !_cards.TryGetValue(given.CardID, out var attach))
                        return NotFound(out status, $"Card {given?.CardID} not found.");
                    if (attach.CHID.HasValue && attach.CHID != Id(2))
                    {
                        status = 409;
                        return Error($"Card {attach.CardNumber} is already assigned to cardholder {attach.CHID}.");
                    }
                    attach.CHID = Id(2);
                    return attach;
                case "DELETE v1/cardholders/{id}/cards/{id}":
                    if (!_cards.TryGetValue(Id(4), out var detach) || detach.CHID != Id(2))
                        return NotFound(out status, $"Card {segs[4]} is not assigned to cardholder {segs[2]}.");
                    detach.CHID = null;
                    return true;
            }
            return NotFound(out status, $"No resource matches '{string.Join("/", segs)}'.");
        }

        /// <summary>The first broken rule of the model's annotations, or null when valid.</summary>
        private static string Invalid(Cardholder ch)
        {
            if (ch == null)
                return "A cardholder is required.";
            var results = new List<ValidationResult>();
            return Validator.TryValidateObject(ch, new ValidationContext(ch), results, true) ? null : results[0].ErrorMessage;
        }

        private static object NotFound(out int status, string message)
        {
            status = 404;
            return Error(message);
        }

        private static object Error(string message) => new { Message = message };

        private static T Copy<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
    }
}
