using System;
using System.Collections.Generic;

namespace IxtaVik
{
	/// <summary>
	/// Интерфейс IMacrosObject описывает объекты с переменными,
	/// предназначенными для использования внутри макросов.
	/// </summary>
	public interface IMacrosObject
	{
		List<Object> GetMacrosVariables();
	}

	/// <summary>
	/// Интерфейс <c>IMethodsProvider</c> описывает поставщика 
	/// методов, объектов и свойств для макросов обработки команд
	/// </summary>
	public interface IMethodsProvider : IDisposable
	{
		IMethod[] GetMethods();

		List<Object> Variables { get; }
	}
}
