using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;

namespace IxtaVik
{
  /// <summary>
  /// Атрибут параметров командной строки
  /// </summary>
  public class TzCommandLineAttribute : Attribute
  {
    /// <summary>
    /// Параметры командной строки
    /// </summary>
    public readonly string[] CommandArgs;
    /// <summary>
    /// Является параметром со значением
    /// </summary>
    public readonly bool IsValueArg;

    /// <summary>
    /// Параметры командной строки
    /// </summary>
    public TzCommandLineAttribute(string[] commandArgs)
    {
      this.CommandArgs = commandArgs;
    }

    /// <summary>
    /// Параметры командной строки
    /// </summary>
    public TzCommandLineAttribute(string[] commandArgs, bool isValueArg)
    {
      this.CommandArgs = commandArgs;
      this.IsValueArg = isValueArg;
    }
  }

  /// <summary>
  /// Класс для работы с перечислениями параметров запуска из консоли.
  /// </summary>
  public class TzCommandLineManager
  {
    /// <summary>
    /// Маска для перечисляемых параметров
    /// </summary>
    public const string commandParamMask = "-[arg]";
    /// <summary>
    /// Параметр командной строки
    /// </summary>
    public const string commandArgString = "[arg]";

    /// <summary>
    /// Возвращает перечисление параметров, указанных в командной строке
    /// </summary>
    /// <param name="availableEnum">Перечисление содержащие доступные параметры</param>
    /// <returns>Массив перечислений</returns>
    public static Enum[] GetCommandEnum(Type availableEnum)
    {
      return GetCommandEnum(availableEnum, Environment.GetCommandLineArgs());
    }

    /// <summary>
    /// Возвращает перечисление параметров, указанных в присланном массиве
    /// </summary>
    /// <param name="availableEnum">Перечисление содержащие доступные параметры</param>
    /// <param name="strings">Массив параметров</param>
    /// <returns>Массив перечислений</returns>
    public static Enum[] GetCommandEnum(Type availableEnum, string[] strings)
    {
      List<Enum> enumList = new List<Enum>();
      foreach (string param in strings)
      {
        Enum _enum = FindEnumAttribute(availableEnum, param);
        if (_enum != null)
        {
          enumList.Add(_enum);
        }
      }
      return enumList.ToArray();
    }

    public static bool IsCommandEnumPresent(Enum availableEnum)
    {
      string[] args = Environment.GetCommandLineArgs();
      List<Enum> enumList = new List<Enum>();
      foreach (string param in args)
      {
        Enum _enum = FindEnumAttribute(availableEnum.GetType(), param);
        if (_enum != null && _enum.Equals(availableEnum))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Возвращает первый встреченный параметр командной строки
    /// </summary>
    /// <param name="availableEnum">Перечисление содержащие доступные параметры</param>
    /// <returns>Перечисление</returns>
    public static Enum GetAnyCommandEnum(Type availableEnum)
    {
      Enum[] _enum = GetCommandEnum(availableEnum, Environment.GetCommandLineArgs());
      if (_enum.Length == 0)
      {
        return null;
      }
      return _enum[0];
    }

    /// <summary>
    /// Находит параметр по аргументу
    /// </summary>
    /// <param name="availableEnum">Перечисление содержащие доступные параметры</param>
    /// <param name="param">Аргумент параметра</param>
    /// <returns>Перечисление</returns>
    private static Enum FindEnumAttribute(Type availableEnum, string param)
    {
      foreach (Enum enumItem in Enum.GetValues(availableEnum))
      {
        foreach (string arg in GetEnumArg(enumItem))
        {
          if (TzCommandLineManager.commandParamMask.Replace(commandArgString, arg.Trim()) == param.Trim())
          {
            return enumItem;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Возвращает массив аргументов перечисления.
    /// </summary>
    /// <param name="enumField">Инстанция перечисления</param>
    /// <returns>Массив аргументов</returns>
    public static string[] GetEnumArg(Enum enumField)
    {
      TzCommandLineAttribute attribute = GetAttribute(enumField, typeof(TzCommandLineAttribute)) as TzCommandLineAttribute;
      if (attribute != null)
      {
        return attribute.CommandArgs;
      }
      return new string[0];
    }

    public static string GetArgValue(Enum valueArgEnum)
    {
      return GetArgValue(valueArgEnum, Environment.CommandLine);
    }

    public static string GetArgValue(Enum valueArgEnum, string commanLine)
    {
      Regex re = new Regex("\\s*-(?<argName>[\\w]+)\\s*=\\s*\\\"(?<value>[^\"]*)\\\"\\s*");
      MatchCollection matches = re.Matches(commanLine);
      
      foreach (Match m in matches)
      {
        Enum matchEnum = GetValueEnum(valueArgEnum, m.Groups["argName"].Value);
        if (matchEnum != null && matchEnum.Equals(valueArgEnum))
        {
          return m.Groups["value"].Value;
        }
      }
      return null;
    }
    
    private static Enum GetValueEnum(Enum _enum, string argName)
    {
      foreach(Enum enumItem in Enum.GetValues(_enum.GetType()))
      {
        foreach(string arg in GetEnumArg(enumItem))
        {
          if (arg == argName.Trim())
          {
            return enumItem;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Возвращает атрибут элемента перечисления.
    /// </summary>
    /// <param name="enumField">Проверяемый элемент перечисления</param>
    /// <param name="attributType">Тип проверяемого атрибута</param>
    /// <returns>Атрибут</returns>
    private static Attribute GetAttribute(Enum enumField, Type attributType)
    {
      MemberInfo memberInfo = enumField.GetType().GetField(enumField.ToString());
      if (Attribute.IsDefined(memberInfo, attributType))
      {
        return Attribute.GetCustomAttribute(memberInfo, attributType);
      }
      return null;
    }
  }
}
