/*
 * Declares JSON conversion from objects to strings, and from strings to a type chosen at runtime
 * or by generic argument.
 */
using System;

namespace PubPosFileUpdate.lib
{
    public interface IJsonSerializer
    {
        string Serialize(object obj);     
        object Deserialize(string value, Type type);   
        T Deserialize<T>(string value) where T : class;

    }
}
