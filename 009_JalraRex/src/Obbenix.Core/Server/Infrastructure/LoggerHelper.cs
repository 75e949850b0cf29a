/*
 * Extension method that lets any object be serialized through a supplied IObjectSerializer.
 */
using Obbenix.Core.Common.Infrastructure;

namespace Obbenix.Core.Server.Infrastructure
{
    public static class LoggerHelper
    {
        public static string Serialize(this object obj, IObjectSerializer serializer) => 
            serializer.Serialize(obj);
    }
}
