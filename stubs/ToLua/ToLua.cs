// Stand-in for ToLua's stack API used by the generated Wraps (ToLua, LuaDLL, TypeChecker and small types).
using System;
using System.Reflection;
using UnityEngine;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    public enum LuaTypes
    {
        LUA_TFUNCTION = 6,
    }

    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public class NoToLuaAttribute : Attribute
    {
    }

    public static class Debugger
    {
        public static void Log(string msg)
        {
            Debug.Log(msg);
        }

        public static void LogWarning(string msg)
        {
            Debug.LogWarning(msg);
        }

        public static void LogError(string msg)
        {
            Debug.LogError(msg);
        }
    }

    public static class LuaDLL
    {
        static KLua K(IntPtr L)
        {
            return KLua.FromIntPtr(L);
        }

        /// <summary>
        /// Unlike ToLua, which raises a Lua error here and never returns normally, this stub only
        /// stores the message (or the inner exception's message, when a reflection call wrapped it)
        /// in LuaState.s_error and returns 0.
        /// </summary>
        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            LuaState.s_error = msg ?? e.Message;
            return 0;
        }

        /// <summary>
        /// Unlike ToLua, which raises msg as a Lua error, this stub only stores it in
        /// LuaState.s_error and returns 0 to the caller.
        /// </summary>
        public static int luaL_throw(IntPtr L, string msg)
        {
            LuaState.s_error = msg;
            return 0;
        }

        public static int lua_gettop(IntPtr L)
        {
            return K(L).GetTop();
        }

        public static LuaTypes lua_type(IntPtr L, int i)
        {
            return (LuaTypes)(int)K(L).Type(i);
        }

        public static double lua_tonumber(IntPtr L, int i)
        {
            return K(L).ToNumber(i);
        }

        public static bool lua_toboolean(IntPtr L, int i)
        {
            return K(L).ToBoolean(i);
        }

        public static double luaL_checknumber(IntPtr L, int i)
        {
            KLua l = K(L);
            if (!l.IsNumber(i))
            {
                throw ToLua.ArgError(l, i, "number");
            }
            return l.ToNumber(i);
        }

        public static bool luaL_checkboolean(IntPtr L, int i)
        {
            KLua l = K(L);
            if (l.Type(i) != KType.Boolean)
            {
                throw ToLua.ArgError(l, i, "boolean");
            }
            return l.ToBoolean(i);
        }

        public static void lua_pushboolean(IntPtr L, bool b)
        {
            K(L).PushBoolean(b);
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            K(L).PushInteger(n);
        }

        public static void lua_pushnumber(IntPtr L, double d)
        {
            LuaState.PushNum(K(L), d);
        }

        public static void lua_pushstring(IntPtr L, string s)
        {
            LuaState.PushStr(K(L), s);
        }

        public static void lua_pushnil(IntPtr L)
        {
            K(L).PushNil();
        }

        public static void tolua_pushuint64(IntPtr L, ulong n)
        {
            K(L).PushInteger((long)n);
        }
    }

    public static class ToLua
    {
        static MethodInfo s_delegateFactory;

        internal static LuaException ArgError(KLua l, int i, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", i, expected, l.TypeName(i)));
        }

        static bool IsNumeric(Type t)
        {
            return t.IsEnum || (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr));
        }

        internal static object ChangeType(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v))
            {
                return v;
            }
            if (v is double d && IsNumeric(t))
            {
                return t.IsEnum ? Enum.ToObject(t, (long)d) : Convert.ChangeType(t == typeof(float) || t == typeof(double) ? d : Math.Truncate(d), t);
            }
            if (v is LuaFunction f && typeof(Delegate).IsAssignableFrom(t))
            {
                if (s_delegateFactory == null)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type df = a.GetType("DelegateFactory");
                        s_delegateFactory = df?.GetMethod("CreateDelegate", new[] { typeof(Type), typeof(LuaFunction) }) ?? s_delegateFactory;
                    }
                }
                if (s_delegateFactory != null)
                {
                    return s_delegateFactory.Invoke(null, new object[] { t, f });
                }
            }
            throw new LuaException(string.Format("cannot convert {0} to {1}", v.GetType().Name, t.Name));
        }

        static KLua K(IntPtr L)
        {
            return KLua.FromIntPtr(L);
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = K(L).GetTop();
            if (n != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
            }
        }

        public static object ToObject(IntPtr L, int i)
        {
            return LuaState.Get(L).ToAny(K(L), i);
        }

        public static object CheckObject(IntPtr L, int i, Type t)
        {
            KLua l = K(L);
            LuaState s = LuaState.Get(L);
            KType lt = l.Type(i);
            if (lt == KType.Nil || lt == KType.None)
            {
                if (t.IsValueType)
                {
                    throw ArgError(l, i, t.Name);
                }
                return null;
            }
            if (IsNumeric(t) && l.IsNumber(i))
            {
                return ChangeType(l.ToNumber(i), t);
            }
            if (t == typeof(string) && lt == KType.Number)
            {
                return LuaState.Str(l, i);
            }
            if (t == typeof(byte[]) || t == typeof(LuaByteBuffer))
            {
                byte[] b = CheckByteBuffer(L, i);
                return t == typeof(byte[]) ? b : new LuaByteBuffer(b);
            }
            if (lt == KType.Table && (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Quaternion)))
            {
                return t == typeof(Vector3) ? ToVector3(L, i) : t == typeof(Quaternion) ? ToQuaternion(L, i) : (object)new Vector2(s.VecField(l, i, "x"), s.VecField(l, i, "y"));
            }
            if (lt == KType.Table && t != typeof(object) && t.IsAssignableFrom(typeof(LuaTable)))
            {
                return s.NewTableRef(l, i);
            }
            object v = s.ToAny(l, i);
            try
            {
                return ChangeType(v, t);
            }
            catch (LuaException)
            {
                throw ArgError(l, i, t.Name);
            }
        }

        public static object CheckUnityObject(IntPtr L, int i, Type t)
        {
            return CheckObject(L, i, t);
        }

        public static string CheckString(IntPtr L, int i)
        {
            KLua l = K(L);
            KType lt = l.Type(i);
            if (lt == KType.Nil || lt == KType.None)
            {
                return null;
            }
            if (lt != KType.String && lt != KType.Number)
            {
                throw ArgError(l, i, "string");
            }
            return LuaState.Str(l, i);
        }

        public static string ToString(IntPtr L, int i)
        {
            return LuaState.Str(K(L), i);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int i)
        {
            return (LuaTable)CheckObject(L, i, typeof(LuaTable));
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int i)
        {
            return (LuaFunction)CheckObject(L, i, typeof(LuaFunction));
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int i)
        {
            return K(L).Type(i) == KType.Function ? (LuaFunction)ToObject(L, i) : null;
        }

        public static byte[] CheckByteBuffer(IntPtr L, int i)
        {
            KLua l = K(L);
            switch (l.Type(i))
            {
                case KType.String:
                    return l.ToBuffer(i, false);
                case KType.Nil:
                case KType.None:
                    return null;
                case KType.UserData:
                    object o = ToObject(L, i);
                    if (o is byte[] b)
                    {
                        return b;
                    }
                    break;
            }
            throw ArgError(l, i, "string");
        }

        public static Vector3 ToVector3(IntPtr L, int i)
        {
            KLua l = K(L);
            LuaState s = LuaState.Get(L);
            if (l.Type(i) != KType.Table)
            {
                return default(Vector3);
            }
            return new Vector3(s.VecField(l, i, "x"), s.VecField(l, i, "y"), s.VecField(l, i, "z"));
        }

        public static Quaternion ToQuaternion(IntPtr L, int i)
        {
            KLua l = K(L);
            LuaState s = LuaState.Get(L);
            if (l.Type(i) != KType.Table)
            {
                return Quaternion.identity;
            }
            return new Quaternion(s.VecField(l, i, "x"), s.VecField(l, i, "y"), s.VecField(l, i, "z"), s.VecField(l, i, "w"));
        }

        public static object[] ToParamsObject(IntPtr L, int start, int count)
        {
            object[] r = new object[count];
            for (int k = 0; k < r.Length; k++)
            {
                r[k] = ToObject(L, start + k);
            }
            return r;
        }

        public static void Destroy(IntPtr L)
        {
            LuaState.Get(L).DropObject(K(L), 1);
        }

        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaState.PushStr(K(L), o != null ? o.ToString() : "null");
            return 1;
        }

        public static void PushObject(IntPtr L, object o)
        {
            LuaState.Get(L).PushAny(K(L), o);
        }

        public static void Push(IntPtr L, object o)
        {
            PushObject(L, o);
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            for (int k = 0; k < types.Length; k++)
            {
                if (!CheckType(L, begin + k, types[k]))
                {
                    return false;
                }
            }
            return true;
        }

        static bool CheckType(IntPtr L, int i, Type t)
        {
            KLua l = KLua.FromIntPtr(L);
            LuaState s = LuaState.Get(L);
            switch (l.Type(i))
            {
                case KType.Nil:
                    return !t.IsValueType;
                case KType.Number:
                    return t.IsEnum || (t.IsPrimitive && t != typeof(bool));
                case KType.String:
                    return t == typeof(string);
                case KType.Boolean:
                    return t == typeof(bool);
                case KType.Function:
                    return typeof(Delegate).IsAssignableFrom(t);
                case KType.Table:
                    if (t == typeof(Quaternion))
                    {
                        return s.HasField(l, i, "w");
                    }
                    return t == typeof(Vector3) && s.HasField(l, i, "z") && !s.HasField(l, i, "w");
                case KType.UserData:
                    object o = s.ToAny(l, i);
                    return o == null ? !t.IsValueType : t.IsInstanceOfType(o);
            }
            return false;
        }
    }
}
