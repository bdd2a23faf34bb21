using System.Linq;
using System.Text.RegularExpressions;

namespace Win.Common.Model.Db
{
    /// <summary>
    /// Origin of the visitor's check-in, written as "Word_word".
    /// </summary>
    public static class GestOn
    {
        public const string Auto_cadastro = "Auto_cadastro";

        /// <summary>
        /// "AutoCadastro" or "AUTO_CADASTRO" gives "Auto_cadastro": the words in lower case,
        /// joined by "_", with the first letter in upper case.
        /// </summary>
        public static string GetStrValueFromCammelCase(string value)
        {
            var text = string.Join("_", Regex.Split(value ?? string.Empty, "_|(?<=[a-z])(?=[A-Z])")
                .Where(w => w.Length > 0).Select(w => w.ToLowerInvariant()));
            return text.Length == 0 ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
        }
    }
}
