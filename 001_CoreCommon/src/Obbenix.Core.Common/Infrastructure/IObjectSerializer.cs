using System;

namespace Obbenix.Core.Common.Infrastructure
{
    public interface IObjectSerializer
    {
        string Serialize(object value);
        object Deserialize(string value, Type type);
    }

    // Findet den Typ einer Nachricht zu ihrem Namen
    public interface ITypeNameProvider
    {
        Type GetType(string typeName);
    }
}
