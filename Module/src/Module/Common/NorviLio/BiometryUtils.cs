/*
 * Helpers for the biometry integration: reading HTTP response bodies as JSON with null values
 * ignored, stripping non-digits, reading Table and Key attributes through TypeDescriptor, and
 * building a user hash code. The hash-code overloads all end in the five-argument GetHashCodeUser,
 * which prefers a non-zero person id and otherwise derives a value from the user's GUID through
 * ConvertToLongHashcode.
 */
namespace Module.Common.NorviLio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Net.Http;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Attributes;
    using Newtonsoft.Json;

    public static class BiometryUtils
    {
        /// <summary>
        /// Default prefixes used by the three-argument GetHashCodeUser: CNTT_ before a person id, #
        /// before a GUID-derived value.
        /// </summary>
        public const string PrefixHashCodeIxbefen = "CNTT_";

        public const string PrefixHashCodeDalnoVel = "#";

        public const int InitValueNextVal = 100000;

        /// <summary>
        /// Formata o retorno da Api
        /// </summary>
        public static async Task<T> ProcessResponse<T>(HttpResponseMessage response)
        {
            // Reads the whole body as text without checking the status code, so error bodies go
            // through the same deserialization.
            var data = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            // Task.FromResult wraps a value already computed, so deserialization runs
            // synchronously; invalid JSON throws from JsonConvert.
            return await Task
                .FromResult(JsonConvert.DeserializeObject<T>(data, JsonSettings))
                .ConfigureAwait(false);
        }

        public static async Task<T> GetResponseError<T>(HttpResponseMessage response)
        {
            var data = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            return await Task
                .FromResult(JsonConvert.DeserializeObject<T>(data, JsonSettings))
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Public mutable field shared by both readers, so a change affects every caller; Ignore
        /// skips JSON nulls and members keep their defaults.
        /// </summary>
        public static JsonSerializerSettings JsonSettings = new JsonSerializerSettings()
        {
            NullValueHandling = NullValueHandling.Ignore
        };


        public static string GetOnlyNumbers(string value)
        {
            string onlyNumbers = null;
            // Null or empty input returns null, not ""; otherwise every non-digit run is removed,
            // so "12.345-6" gives "123456".
            if (!string.IsNullOrEmpty(value))
                onlyNumbers = Regex.Replace(value, @"\D+", string.Empty);

            return onlyNumbers;
        }

        /// <summary>
        /// Filters T's properties by a default instance of TAtrribute, so that attribute type needs
        /// a public parameterless constructor.
        /// </summary>
        public static PropertyDescriptorCollection GetProperties<T, TAtrribute>()
            where TAtrribute : Attribute =>
            TypeDescriptor.GetProperties(typeof(T), new Attribute[] { Activator.CreateInstance<TAtrribute>() });

        public static AttributeCollection GetAttributes<T>() =>
            TypeDescriptor.GetAttributes(typeof(T));

        public static List<TAtrribute> GetAttributes<T, TAtrribute>()
            where TAtrribute : Attribute
        {
            var att = GetAttributes<T>();
            // Returns null, not an empty list, when T has no attributes at all; a type with other
            // attributes only yields an empty list.
            if (att != null && att.Count > 0)
                return att.OfType<TAtrribute>().ToList();

            return null;
        }

        public static string TableName<T>()
        {
            var attributes = GetAttributes<T, TableAttribute>();
            // No TableAttribute falls back to the type's own name; BiometryLog gives
            // "fw_biometry_log" from its attribute.
            if (attributes != null && attributes.Count > 1)
                throw new ArgumentException("Apenas um atributo do tipo Table pode ser definido na classe");
            else if (attributes == null || attributes.Count == 0)
                return typeof(T).Name;

            return attributes[0].Name;
        }

        public static List<string> Key<T>()
        {
            var props = GetProperties<T, KeyAttribute>();
            // Names of T's properties marked with KeyAttribute, or null when none are; BiometryLog
            // gives ["BLG_ID"].
            if (props != null && props.Count > 0)
                return props.OfType<PropertyDescriptor>().Select(a => a.Name).ToList();

            return null;
        }

        /// <summary>
        /// Retorna o HashCode de um usuário
        /// </summary>
        /// <param name="idPessoaIxbefen">Se diferente de null será retornado CNTT_[idPessoaIxbefen]</param>
        /// <param name="userIdDalnoVel">Será convertido para long hashcode</param>
        public static string GetHashCodeUser(string idPessoaIxbefen, string userIdDalnoVel, int sizeKey)
        {
            // With the default prefixes a person id of 42 gives "CNTT_42".
            return GetHashCodeUser(idPessoaIxbefen, userIdDalnoVel, sizeKey, PrefixHashCodeIxbefen, PrefixHashCodeDalnoVel);
        }

        public static string GetHashCodeUser(string idPessoaIxbefen, string userIdDalnoVel)
        {
            // Uses sizeKey 36 and no prefixes, so without a person id the GUID text comes back
            // unchanged.
            return GetHashCodeUser(idPessoaIxbefen, userIdDalnoVel, 36, string.Empty, string.Empty);
        }
        /// <summary>
        /// Retorna o HashCode de um usuário
        /// </summary>
        /// <param name="idPessoaIxbefen">Se diferente de null será retornado [prefixHashCodeIxbefen][idPessoaIxbefen]</param>
        /// <param name="userIdDalnoVel">Será convertido para long hashcode</param>
        public static string GetHashCodeUser(string idPessoaIxbefen, string userIdDalnoVel, int sizeKey, 
                                            string prefixHashCodeIxbefen, string prefixHashCodeDalnoVel)
        {
            // A null, blank or "0" person id falls through to the GUID path, so "0" never yields
            // "CNTT_0".
            if (!string.IsNullOrEmpty(idPessoaIxbefen) && !string.IsNullOrWhiteSpace(idPessoaIxbefen) && idPessoaIxbefen != "0")
                return $"{prefixHashCodeIxbefen}{idPessoaIxbefen}";

            return ConvertToLongHashcode(userIdDalnoVel, sizeKey, prefixHashCodeDalnoVel);
        }


        /// <summary>
        /// Converte o GUID recebido em um long hashcode, para que possa ser utilizado pela IDMASTER na alimentação da tabela IDMASTER.GENERAL_SUBSCRIBERS
        /// </summary>
        /// <param name="guidIn">Guid de uma pessoa do sistema DalnoVel master</param>
        public static string ConvertToLongHashcode(string guidIn, int sizeKey, string prefixHashCodeDalnoVel)
        {
            if (string.IsNullOrEmpty(guidIn))
                throw new ArgumentNullException("Guid deve ter um valor válido");

            // A sizeKey of 36 or more, the length of a hyphenated GUID, returns the GUID text with
            // only the prefix added.
            if (sizeKey >= 36)
                return $"{prefixHashCodeDalnoVel}{guidIn}";

            string userIdLong;
            var guid = Guid.Empty;

            // A parseable GUID is shortened to a number read from its leading bytes; each narrower
            // reading is tried only while the text is still longer than sizeKey.
            if (Guid.TryParse(guidIn, out guid))
            {
                var data = guid.ToByteArray();
                userIdLong = BitConverter.ToInt64(data, 0).ToString().Replace("-", "");

                if (userIdLong.Length > sizeKey)
                    userIdLong = BitConverter.ToUInt64(data, 0).ToString();

                if (userIdLong.Length > sizeKey)
                    userIdLong = BitConverter.ToInt32(data, 0).ToString();
            }
            else
            {
                // Text that is not a GUID uses string.GetHashCode, which on .NET Core can differ
                // between processes, and its length is not checked against sizeKey.
                userIdLong = guidIn.GetHashCode().ToString();
            }

            return $"{prefixHashCodeDalnoVel}{userIdLong}";
        }
    }
}
