// Stand-in for ToLua's reflection helpers (tolua.getmethod & co., typeof) and its EventObject.
using System;
using System.Reflection;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;

namespace LuaInterface
{
    public enum EventOp
    {
        None,
        Add,
        Sub,
    }

    public class EventObject
    {
        public LuaFunction func;
        public EventOp op = EventOp.None;
    }

    public class LuaMethod
    {
        MethodInfo m_method;

        public LuaMethod(MethodInfo method)
        {
            m_method = method;
        }

        /// <summary>
        /// Unlike ToLua's LuaMethod, this does not check the argument count. It also does not push
        /// ref and out parameter values back after the call, so Lua receives at most the return
        /// value.
        /// </summary>
        public int Call(IntPtr L)
        {
            object target = m_method.IsStatic ? null : ToLua.CheckObject(L, 2, m_method.DeclaringType);
            object r = m_method.Invoke(target, LuaReflection.Args(L, m_method.GetParameters(), m_method.IsStatic ? 2 : 3));
            if (m_method.ReturnType == typeof(void))
            {
                return 0;
            }
            ToLua.Push(L, r);
            return 1;
        }

        public void Destroy()
        {
            m_method = null;
        }
    }

    public class LuaConstructor
    {
        ConstructorInfo m_ctor;

        public LuaConstructor(ConstructorInfo ctor)
        {
            m_ctor = ctor;
        }

        public int Call(IntPtr L)
        {
            ToLua.Push(L, m_ctor.Invoke(LuaReflection.Args(L, m_ctor.GetParameters(), 2)));
            return 1;
        }

        public void Destroy()
        {
            m_ctor = null;
        }
    }

    public class LuaField
    {
        FieldInfo m_field;

        public LuaField(FieldInfo field)
        {
            m_field = field;
        }

        public int Get(IntPtr L)
        {
            object target = m_field.IsStatic ? null : ToLua.CheckObject(L, 2, m_field.DeclaringType);
            ToLua.Push(L, m_field.GetValue(target));
            return 1;
        }

        public int Set(IntPtr L)
        {
            int i = m_field.IsStatic ? 2 : 3;
            object target = m_field.IsStatic ? null : ToLua.CheckObject(L, 2, m_field.DeclaringType);
            m_field.SetValue(target, ToLua.CheckObject(L, i, m_field.FieldType));
            return 0;
        }
    }

    public class LuaProperty
    {
        PropertyInfo m_prop;

        public LuaProperty(PropertyInfo prop)
        {
            m_prop = prop;
        }

        bool IsStatic
        {
            get { return (m_prop.GetMethod ?? m_prop.SetMethod).IsStatic; }
        }

        public int Get(IntPtr L)
        {
            object target = IsStatic ? null : ToLua.CheckObject(L, 2, m_prop.DeclaringType);
            ToLua.Push(L, m_prop.GetValue(target));
            return 1;
        }

        public int Set(IntPtr L)
        {
            int i = IsStatic ? 2 : 3;
            object target = IsStatic ? null : ToLua.CheckObject(L, 2, m_prop.DeclaringType);
            m_prop.SetValue(target, ToLua.CheckObject(L, i, m_prop.PropertyType));
            return 0;
        }
    }

    static class LuaReflection
    {
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        internal static object[] Args(IntPtr L, ParameterInfo[] ps, int start)
        {
            int top = LuaDLL.lua_gettop(L);
            object[] a = new object[ps.Length];
            for (int k = 0; k < ps.Length; k++)
            {
                Type t = ps[k].ParameterType.IsByRef ? ps[k].ParameterType.GetElementType() : ps[k].ParameterType;
                a[k] = start + k <= top || !ps[k].HasDefaultValue ? ToLua.CheckObject(L, start + k, t) : ps[k].DefaultValue;
            }
            return a;
        }

        static Type[] Types(IntPtr L, int start)
        {
            int top = LuaDLL.lua_gettop(L);
            Type[] ts = new Type[Math.Max(top - start + 1, 0)];
            for (int k = 0; k < ts.Length; k++)
            {
                ts[k] = (Type)ToLua.CheckObject(L, start + k, typeof(Type));
            }
            return ts;
        }

        static Type Find(string name)
        {
            Type t = Type.GetType(name);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = t ?? a.GetType(name);
            }
            return t;
        }

        internal static int FindType(IntPtr L)
        {
            ToLua.Push(L, Find(ToLua.CheckString(L, 1)));
            return 1;
        }

        internal static int TypeOf(IntPtr L)
        {
            KLua l = KLua.FromIntPtr(L);
            if (l.Type(1) == KType.Table)
            {
                l.PushString(".type");
                l.RawGet(1);
            }
            else
            {
                ToLua.Push(L, Find(ToLua.CheckString(L, 1)));
            }
            return 1;
        }

        internal static int GetMethod(IntPtr L)
        {
            Type t = (Type)ToLua.CheckObject(L, 1, typeof(Type));
            string name = ToLua.CheckString(L, 2);
            MethodInfo m = null;
            if (LuaDLL.lua_gettop(L) > 2)
            {
                m = t.GetMethod(name, Flags, null, Types(L, 3), null);
            }
            else
            {
                foreach (MethodInfo mi in t.GetMethods(Flags))
                {
                    m = m ?? (mi.Name == name ? mi : null);
                }
            }
            ToLua.Push(L, m != null ? new LuaMethod(m) : null);
            return 1;
        }

        internal static int GetConstructor(IntPtr L)
        {
            ConstructorInfo c = ((Type)ToLua.CheckObject(L, 1, typeof(Type))).GetConstructor(Types(L, 2));
            ToLua.Push(L, c != null ? new LuaConstructor(c) : null);
            return 1;
        }

        internal static int GetField(IntPtr L)
        {
            FieldInfo f = ((Type)ToLua.CheckObject(L, 1, typeof(Type))).GetField(ToLua.CheckString(L, 2), Flags);
            ToLua.Push(L, f != null ? new LuaField(f) : null);
            return 1;
        }

        internal static int GetProperty(IntPtr L)
        {
            PropertyInfo p = ((Type)ToLua.CheckObject(L, 1, typeof(Type))).GetProperty(ToLua.CheckString(L, 2), Flags);
            ToLua.Push(L, p != null ? new LuaProperty(p) : null);
            return 1;
        }
    }
}
