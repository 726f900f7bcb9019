/*
 * Json.NET contract resolver that stops chosen properties from being written, keyed by declaring
 * type. CreateProperty checks each property against its declaring type, so hiding an inherited
 * property needs the base type registered, not the derived one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Calnetro.Core
{
    public class IgnorableSerializerContractResolver: DefaultContractResolver
    {
        protected readonly Dictionary<Type, HashSet<string>> Ignores;

        public IgnorableSerializerContractResolver()
        {
            Ignores = new Dictionary<Type, HashSet<string>>();
        }


        public void Ignore(Type type, params string[] propertyName)
        {
            if (!Ignores.ContainsKey(type))
            {
                Ignores[type] = new HashSet<string>();
            }

            foreach (var prop in propertyName)
            {
                Ignores[type].Add(prop);
            }
        }

        public bool IsIgnored(Type type, string propertyName)
        {
            if (!Ignores.ContainsKey(type))
            {
                return false;
            }
            // An empty set hides the whole type: Ignore(typeof(Foo)) hides all of Foo's
            // properties, but a later Ignore(typeof(Foo), "Id") narrows this to Id alone.
            if (Ignores[type].Count == 0)
            {
                return true;
            }
            return Ignores[type].Contains(propertyName);
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            if (IsIgnored(property.DeclaringType, property.PropertyName))
            {
                // Only output is affected; the property stays in the contract, so it is still read
                // when deserializing.
                property.ShouldSerialize = instance => false;
            }
            return property;
        }
    }
}
