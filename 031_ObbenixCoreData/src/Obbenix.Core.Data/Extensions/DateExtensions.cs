/*
 * Extension that raises any DateTime earlier than SQL Server's datetime minimum up to that
 * minimum, leaving later values unchanged.
 */
using System;
using System.Data.SqlTypes;

namespace Obbenix.Core.Infrastructure.Extensions;
public static class DateExtensions
{
  public static DateTime GetSqlSafeValue(this DateTime dateTime) => dateTime < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value : dateTime;
}
