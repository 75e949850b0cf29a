using System.Collections.Generic;

namespace IxtaVik
{
  /// <summary>
  /// Этим интерфейсом обладают все объекты макросов
  /// </summary>
  public interface IMacrosObject
  {
    List<object> GetMacrosVariables();
  }
}
