/*
 * Adds extension methods on Type that answer kind checks (class, primitive, interface, generic)
 * and assignability, each by forwarding to GetTypeInfo().
 */
using System;
using System.Reflection;

namespace Calnetro.Core.PCLSupport
{
    public static class Reflection
    {
        #region Реализация только нужных мне функций (этих функции отсутствуют в Portable)
        /// <summary>
        /// Reads as type.IsAssignableFrom(src): true when a src value fits a variable of type, e.g.
        /// object from string but not string from object.
        /// </summary>
        public static bool IsAssignableFrom(this Type type, Type srctype)
        {
            return type.GetTypeInfo().IsAssignableFrom(srctype.GetTypeInfo());
        }   

        public static bool IsClass(this Type type)
        {
            return type.GetTypeInfo().IsClass;
        }

        public static bool IsPrimitive(this Type type)
        {
            return type.GetTypeInfo().IsPrimitive;
        }

        public static bool IsInterface(this Type type)
        {
            return type.GetTypeInfo().IsInterface;
        }

        public static bool IsGenericType(this Type type)
        {
            return type.GetTypeInfo().IsGenericType;
        }
        #endregion
    }
}
