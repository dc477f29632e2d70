/*
 * Keeps one object per type in session state, keyed by the type's full name. AddItem uses the
 * runtime type and GetItem uses T, so a subclass stored under its own key is not found through its
 * base type.
 */
using System;
using System.Web;

namespace Jalrevik.DG.Extensions
{
    public static class SessionExtensions
    {
        public static void AddItem<T>(this HttpSessionStateBase session, T item) where T : class
        {
            session[GetKey(item.GetType())] = item;
        }

        public static T GetItem<T>(this HttpSessionStateBase session) where T : class
        {
            return session[GetKey(typeof(T))] as T;
        }

        public static string GetKey(Type itemType)
        {
            return itemType.FullName;
        }
    }
}
