using System;
using System.Linq;

namespace Module.Common
{
    /// <summary>
    /// Converts RFID card numbers between the single-number form and the split code-plus-site form,
    /// using 65536 as the radix between the two parts.
    /// </summary>
    public static class RFIDConverter
    {
        #region Constantes

        public const int MAX_VALUE_CONST = 65536;
        /// <summary>
        /// This is the upper bound accepted for a generated user tag.
        /// </summary>
        public const int MAX_VALUE_CARDACURA = 17200000;

        #endregion Constantes

        #region Métodos Públicos

        /// <summary>
        /// The lock takes a string. Callers that pass the default literal share one interned
        /// instance, so those calls are serialized. A different string gives a different lock.
        /// </summary>
        public static string GerarTagUsuario(string lockObject = "CON_ID")
        {
            lock (lockObject)
            {
                int yearReference = DateTime.Now.Year;
                // From 2023 onward the reference year is pulled back two years, so the seconds
                // count starts from an earlier January 1st.
                if (yearReference - 2020 > 2)
                    yearReference -= 2;

                string codeRFID = ToSimpleCode(Convert.ToInt64((DateTime.Now - new DateTime(yearReference, 1, 1)).TotalSeconds).ToString(), useHexa: false);
                // This repeats until the value fits in an int and is no larger than
                // MAX_VALUE_CARDACURA. Each pass re-splits the digits with the decimal branch of
                // ToSimpleCode.
                while (!int.TryParse(codeRFID, out int value) || value > MAX_VALUE_CARDACURA)
                {
                    codeRFID = ToSimpleCode(codeRFID, useHexa: false);
                }

                return ToWiegandAcura(codeRFID);
            }
        }

        /// <summary>
        /// Splits a number into code = n / 65536 and site = n % 65536, then writes code followed by
        /// site padded to 5 digits. Example: 1376256 gives code 21 and site 0, so the result is
        /// "2100000". Inputs that are not numeric or are below 65536 come back unchanged.
        /// </summary>
        public static string ToWiegandAcura(string input, bool useInt64 = true)
        {
            // Whitespace is stripped only for this check. The branches below parse the raw input
            // again.
            if (!long.TryParse(RemoveEmptyEntries(input), out long value) || value < MAX_VALUE_CONST)
                return input;

            string result;
            if (useInt64)
            {
                if (!long.TryParse(input, out long aux) || aux < MAX_VALUE_CONST)
                    return input;

                long code = aux / MAX_VALUE_CONST;
                long site = aux - code * MAX_VALUE_CONST;
                result = $"{code}{site.ToString().PadLeft(5, '0')}";
            }
            else
            {
                if (!decimal.TryParse(input, out decimal aux) || aux < MAX_VALUE_CONST)
                    return input;

                // The decimal path truncates like the Int64 path, so site stays below 65536.
                decimal code = Math.Floor(aux / MAX_VALUE_CONST);
                decimal site = Math.Abs(aux - code * MAX_VALUE_CONST);
                result = $"{code}{site.ToString().PadLeft(5, '0')}";
            }

            return result;
        }

        /// <summary>
        /// Reverse of ToWiegandAcura. The number is padded to 8 digits, then the first 3 digits are
        /// the code and the rest is the site. Only the first comma-separated entry is used. Results
        /// are padded to 8 digits.
        /// </summary>
        public static string ToSimpleCode(string input, bool useHexa = true)
        {
            if (!string.IsNullOrEmpty(input))
                input = input.Split(',')[0].Trim();

            if (!long.TryParse(RemoveEmptyEntries(input), out long value) || value < MAX_VALUE_CONST)
                return input;

            long result;
            if (useHexa)
            {
                string inputString = value.ToString().PadLeft(8, '0');
                string inputCode = ToHexNumber(inputString.Substring(0, 3));
                string inputSite = ToHexNumber(inputString.Substring(3)).PadLeft(4, '0');
                // The hex pieces are read as numbers, so the code lands in the bits above 65536
                // even when the site takes more than four hex digits.
                result = Convert.ToInt64(inputCode, 16) * MAX_VALUE_CONST + Convert.ToInt64(inputSite, 16);
            }
            else
            {
                string inputString = value.ToString().PadLeft(8, '0');
                string inputCode = inputString.Substring(0, 3);
                string inputSite = inputString.Substring(3);
                // Example: "2100000" is read as "02100000" and gives 21 * 65536 + 0 = 1376256,
                // which is returned as "01376256".
                result = Convert.ToInt64(inputCode) * MAX_VALUE_CONST + Convert.ToInt64(inputSite);
            }

            return result.ToString().PadLeft(8, '0');
        }

        public static string ToHexNumber(string input)
            => Convert.ToInt32(input).ToString("X");

        /// <summary>
        /// An empty separator array makes Split break on whitespace, so this removes all
        /// whitespace. Null input returns an empty string.
        /// </summary>
        public static string RemoveEmptyEntries(string input)
            => string.Join("", input?.Split(new string[] { }, StringSplitOptions.RemoveEmptyEntries) ?? new string[0]);

        #endregion Métodos Públicos
    }
}
