using System;
using System.Linq;
using Obbenix.Core.Common.Infrastructure;

namespace Obbenix.Core.Server.Infrastructure
{
    public class TypeNameProvider : ITypeNameProvider
    {
        // Voller Name (mit oder ohne Assembly); sonst Suche in den Nachrichten der Server-Assembly
        public Type GetType(string typeName)
        {
            var type = Type.GetType(typeName) ?? typeof(TypeNameProvider).Assembly.GetType(typeName);
            if (type != null) return type;

            type = typeof(TypeNameProvider).Assembly.GetTypes().FirstOrDefault(t => t.FullName == typeName || t.FullName.EndsWith("." + typeName));
            return type ?? throw new ArgumentException($"Unknown message type {typeName}", nameof(typeName));
        }
    }
}
