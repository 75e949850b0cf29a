/*
 * Matches any 9-digit group followed by '>' and accepts it only when PayslipHelper.CheckString
 * passes on those digits.
 */
using System.Text.RegularExpressions;
using TordaVo.Core;

namespace TordaVo.Extractors
{
  public class RedESPostFinder : PayslipFinder
  {
    public override string PayslipRegex => "(?<rightmost>\\d{9})>";

    public override bool OnFindParts(Match paylsipMatch) => PayslipHelper.CheckString(paylsipMatch.Groups["rightmost"].Value.Replace(" ", ""));
  }
}
