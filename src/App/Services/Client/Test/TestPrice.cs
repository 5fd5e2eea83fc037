using Modules.App.Data.Purchases;
using UnityEngine;
using System.Text.RegularExpressions;

namespace Modules.App.Services.Client.Test
{
    /// <summary>
    /// Splits a store price string such as "$2.99" into currency "$" and number 2.99.
    /// </summary>
    public class TestPrice : MonoBehaviour
    {
        // Use this for initialization
        private void Start()
        {
            var purchase = new Purchase();
            purchase.Price = new PurchasePrice();

            var priceFromGoogle = "$2.99";

            parsePrice(priceFromGoogle, purchase);

            Debug.Log("[" + purchase.Price.Price + "]\n[" + purchase.Price.Currency + "]");
        }

        private void parsePrice(string priceFromGoogle, Purchase purchase)
        {
            // The match starts with one to three digits followed by digits, separators or spaces,
            // so a single-digit price like "$5" does not match.
            string regex =
                @"(?:[0-9]{1,3})(?:[0-9,.\s\u00A0]+)"; // номер не может состоять только из запятых, точек и пробельных символов и начинатся не с 0
            var match = Regex.Match(priceFromGoogle, regex);
            var m = match.Value;

            // Currency after the number when the match starts the string, otherwise the text
            // before it.
            if (priceFromGoogle.IndexOf(m) == 0)
            {
                if (priceFromGoogle.Length != m.Length)
                {
                    purchase.Price.Currency = priceFromGoogle.Substring(m.Length);
                }
                else
                {
                    purchase.Price.Currency = string.Empty;
                }
            }
            else
            {
                purchase.Price.Currency = priceFromGoogle.Substring(0, priceFromGoogle.IndexOf(m));
            }

            purchase.Price.Currency = purchase.Price.Currency.Trim();
            m = m.Trim();
            m = currencyToDecimalFormat(m);

            // float.Parse uses the current culture, so the "." written by currencyToDecimalFormat
            // is read as decimal only in cultures with "." as separator.
            purchase.Price.Price = float.Parse(m);
        }

        /// <summary>
        /// Turns a comma decimal into a point when it sits one or two digits from the end, then
        /// removes grouping. "1.234,56" becomes "1.234.56", and "1,234" becomes "1234".
        /// </summary>
        private string currencyToDecimalFormat(string value)
        {
            var separatorDecimal = '.';
            var separatorGroup = '\0';

            if (value.Length >= 3)
            {
                char[] tmp = value.ToCharArray();

                if (tmp[tmp.Length - 2] == ',') // если запятая на 2 позиции до конца считаем что она делит дробную часть
                {
                    separatorDecimal = ',';
                    tmp[tmp.Length - 2] = '.';
                }
                else if (tmp[tmp.Length - 3] == ',') // запятая на 3 позиции разделяет дробную часть
                {
                    separatorDecimal = ',';
                    tmp[tmp.Length - 3] = '.';
                }

                value = new string(tmp);
            }

            if (value.Contains(",")) // запятая означает что групировка в формате #,###.##
            {
                separatorGroup = ',';
                value = value.Replace(",", string.Empty);
            }
            else if (value.Contains(" ")) // если внутри номера есть пробелы считаем что групировка в формате # ###.##
            {
                separatorGroup = ' ';
                value = value.Replace(" ", string.Empty);
            }
            else if (value.Contains("\u00A0")) // тоже самое ^^^что и выше только пробел это \u00A0
            {
                separatorGroup = (char) 160;
                value = value.Replace("\u00A0", string.Empty);
            }

            // очистка от знаков группировки наример 1,543.45
            return value.Replace(",", string.Empty);
        }
    }
}
