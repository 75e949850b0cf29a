/*
 * Normalizes text by lower-casing it, collapsing runs of whitespace and spelling out German
 * umlauts and ß, and uses that loose comparison to pick invoice rows for a payment.
 * GetPreferredInvoices narrows the invoices in steps, from party name, payslip code and balance
 * down to the payslip code alone. FindRows applies each filter list. If no row matches the payslip
 * code, it returns every invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace IxtaVik.Helpers {
  public static class PaymentOrderHelper {
    /// <summary>
    /// Example: "Müßig" becomes "Muessig"; characters not in the table pass through unchanged.
    /// </summary>
    public static string RemoveUmlauds(this string s) {
      var dict = new Dictionary<char, string>() {
        { 'ä', "ae" },{ 'ö', "oe" },{ 'ü', "ue" },
        { 'Ä', "Ae" },{ 'Ö', "Oe" },{ 'Ü', "Ue" },
        { 'ß', "ss" },
      };
      var result = s.Aggregate(new StringBuilder(), (StringBuilder sb, char c) => {
        string res;
        if (dict.TryGetValue(c, out res)) {
          return sb.Append(res);
        } else {
          return sb.Append(c);
        }//if
      });
      return result.ToString();
    }//met

    /// <summary>
    /// Any run of whitespace, including tabs and newlines, becomes one space; leading or trailing
    /// runs are kept as a single space, not trimmed.
    /// </summary>
    public static string RemoveDoubleSpaces(this string s) {
      return Regex.Replace(s, @"\s+", " ");
    }//met

    /// <summary>
    /// Lower-casing happens first, so the upper-case umlaut entries are never reached here; "Müller
    /// AG" and "mueller ag" compare equal.
    /// </summary>
    public static bool AreEqualForOrder(this string s1, string s2) {
      return
        s1.ToLower().RemoveDoubleSpaces().RemoveUmlauds() ==
        s2.ToLower().RemoveDoubleSpaces().RemoveUmlauds();
    }//met

    public static TzDataRow[] GetPreferredInvoices(IList<TzDataRow> invoices, string payslip, string partyName, decimal balance) {
      // Base filters shared by each attempt: the party name, added only when it is not empty.
      var list = new List<Tuple<Enum, object>>();
      if (!partyName.IsEmpty()) {
        list.Add(new Tuple<Enum, object>(
          TzInvoiceFrnFilter.partyName,
          partyName
        ));//add
      }//if

      var partyNameFilter = new List<Tuple<Enum, object>>();
      partyNameFilter.AddRange(list);
      partyNameFilter.Add(new Tuple<Enum, object>(
        TzInvoiceFilter.payslipCode,
        payslip
      ));
      partyNameFilter.Add(new Tuple<Enum, object>(
        TzInvoiceFrnFilter.notConfirmedBalanceFC,
        balance
      ));

      // First attempt requires party name, payslip code and an exact balance match.
      var result1 = FindRows(invoices, partyNameFilter.ToArray());
      if (result1.Length > 0) return result1;

      partyNameFilter = new List<Tuple<Enum, object>>();
      partyNameFilter.AddRange(list);
      partyNameFilter.Add(new Tuple<Enum, object>(
        TzInvoiceFilter.payslipCode,
        payslip
      ));

      // Second attempt drops the balance; if that is still empty, the party name is dropped too.
      var result2 = FindRows(invoices, partyNameFilter.ToArray());
      if (result2.Length == 0) {
        result2 = FindRows(invoices, new Tuple<Enum, object>(
          TzInvoiceFilter.payslipCode,
          payslip
        ));
        if (result2.Length == 0) {
          // No row matches even the payslip code, so the full invoice list is returned instead of
          // an empty array.
          return invoices.ToArray();
        } else {
          return result2;
        }//if
      }//if
      return result2;
    }//met

    public static TzDataRow[] FindRows(IList<TzDataRow> invoices, params Tuple<Enum, object>[] filters) {
      var items = new List<TzDataRow>();
      foreach (var item in invoices) {
        bool allTrue = true;
        foreach (var filter in filters) {
          // String filter values use the loose AreEqualForOrder match against the row's
          // StringTrimValue; any other value is compared with the row's Value through Equals.
          if (filter.Item2 is string) {
            if (item[filter.Item1].StringTrimValue.AreEqualForOrder(filter.Item2 as string)) {
              continue;
            } else {
              allTrue = false;
              break;
            }//if
          } else {
            if (!item[filter.Item1].Value.Equals(filter.Item2)) {
              allTrue = false;
              break;
            }//if
          }//if
        }//for
        // A row is kept only if every filter matched; an empty filter list keeps all rows.
        if (allTrue) items.Add(item);
      }//for
      return items.ToArray();
    }//met
  }//cls
}//ns
