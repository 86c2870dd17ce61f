// Stand-in for ToLua's LuaState: a real Lua 5.4 state (KeraLua) with ToLua-style class tables for C# objects.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KLua = KeraLua.Lua;
using KType = KeraLua.LuaType;
using KReg = KeraLua.LuaRegistry;

namespace LuaInterface
{
    public class LuaState
    {
        class ClassInfo
        {
            public Type type, baseType;
            public int tref;
            public HashSet<string> own = new HashSet<string>();
        }

        static readonly Dictionary<IntPtr, LuaState> s_states = new Dictionary<IntPtr, LuaState>();
        static readonly string[] s_metaNames = { "__eq", "__tostring" };
        static readonly IntPtr Sentinel = (IntPtr)0x5EED;
        [ThreadStatic] internal static string s_error;

        const string Helpers = @"
local E = ...
local rawget, rawset, rawequal, getmetatable, error, select, tostring, type = rawget, rawset, rawequal, getmetatable, error, select, tostring, type
local function chk(...)
    if rawequal((...), E) then error(select(2, ...), 2) end
    return ...
end
local H = {}
function H.wrap(f) return function(...) return chk(f(...)) end end
local function lookup(C, o, k)
    while C do
        local v = rawget(C, k)
        if v ~= nil then return v end
        local g = rawget(C, '.get')
        g = g and g[k]
        if g then return g(o) end
        g = type(k) == 'number' and rawget(C, '.geti')
        if g then return g(o, k) end
        C = rawget(C, '.base')
    end
end
local function setter(C, k)
    while C do
        local s = rawget(C, '.set')
        s = s and s[k]
        if s then return s end
        s = type(k) == 'number' and rawget(C, '.seti')
        if s then return function(o, v) s(o, k, v) end end
        C = rawget(C, '.base')
    end
end
function H.index(o, k) return lookup(getmetatable(o), o, k) end
function H.newindex(o, k, v)
    local s = setter(getmetatable(o), k)
    if not s then error(""field or property '"" .. tostring(k) .. ""' does not exist or is read-only"", 2) end
    s(o, v)
end
H.static = {
    __index = function(t, k) return lookup(t, t, k) end,
    __newindex = function(t, k, v) local s = setter(t, k) if s then s(t, v) else rawset(t, k, v) end end,
}
function H.traceback(m) return debug.traceback(tostring(m), 2) end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.addsearcher(f) table.insert(package.searchers, 2, f) end
return H";

        internal KLua lua;
        public Func<string, byte[]> loader;
        readonly List<KeraLua.LuaFunction> m_keep = new List<KeraLua.LuaFunction>();
        readonly List<object> m_objs = new List<object>();
        readonly Stack<int> m_freeIds = new Stack<int>();
        readonly Dictionary<object, int> m_objIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, ClassInfo> m_classes = new Dictionary<Type, ClassInfo>();
        readonly List<int> m_modules = new List<int>();
        internal readonly ConcurrentQueue<int> deadRefs = new ConcurrentQueue<int>();
        ClassInfo m_current;
        readonly int[] m_vecMarks = new int[3];
        int m_helpers, m_wrap, m_traceback, m_get, m_set, m_static, m_index, m_newindex, m_gc, m_uds;

        public IntPtr L { get; private set; }

        public LuaState()
        {
            lua = new KLua(true);
            L = lua.Handle;
            s_states[L] = this;
            lua.LoadString(Helpers, "=tolua");
            lua.PushLightUserData(Sentinel);
            lua.PCall(1, 1, 0);
            m_helpers = lua.Ref(KReg.Index);
            m_wrap = HelperRef("wrap");
            m_traceback = HelperRef("traceback");
            m_get = HelperRef("get");
            m_set = HelperRef("set");
            m_static = HelperRef("static");
            m_index = HelperRef("index");
            m_newindex = HelperRef("newindex");
            PushWrapped(Gc);
            m_gc = lua.Ref(KReg.Index);
            lua.NewTable();
            lua.NewTable();
            lua.PushString("__mode");
            lua.PushString("v");
            lua.RawSet(-3);
            lua.SetMetaTable(-2);
            m_uds = lua.Ref(KReg.Index);
            for (int k = 0; k < 3; k++)
            {
                lua.NewTable();
                m_vecMarks[k] = lua.Ref(KReg.Index);
            }
            BeginClass(typeof(object), null);
            RegFunction("__eq", ObjEq);
            RegFunction("__tostring", ToLua.op_ToString);
            EndClass();
            // Arrays, as ToLua's array binding: Length, and the elements by their C# index, read and written.
            BeginClass(typeof(Array), null);
            RegVar("Length", ArrayLength, null);
            RegIn(null, ".geti", ArrayGet);
            RegIn(null, ".seti", ArraySet);
            EndClass();
            lua.RawGetInteger(KReg.Index, m_helpers);
            lua.PushString("addsearcher");
            lua.RawGet(-2);
            PushWrapped(Searcher);
            lua.PCall(1, 0, 0);
            lua.Pop(1);
            lua.PushGlobalTable();
            lua.PushString("tolua");
            lua.NewTable();
            AddFunc("findtype", LuaReflection.FindType);
            AddFunc("getmethod", LuaReflection.GetMethod);
            AddFunc("getconstructor", LuaReflection.GetConstructor);
            AddFunc("getfield", LuaReflection.GetField);
            AddFunc("getproperty", LuaReflection.GetProperty);
            lua.RawSet(-3);
            AddFunc("typeof", LuaReflection.TypeOf);
            AddFunc("print", Print);
            lua.Pop(1);
        }

        // Lua's print goes to the engine's log, as ToLua routes it.
        static int Print(IntPtr L)
        {
            KLua l = KLua.FromIntPtr(L);
            string s = "";
            for (int i = 1, n = l.GetTop(); i <= n; i++)
            {
                s += (i > 1 ? "\t" : "") + l.ToString(i);
            }
            Debugger.Log(s);
            return 0;
        }

        // A Lua coroutine's calls come with the coroutine's thread: its state is the main thread's.
        public static LuaState Get(IntPtr L)
        {
            LuaState s;
            if (s_states.TryGetValue(L, out s))
            {
                return s;
            }
            return s_states[KLua.FromIntPtr(L).MainThread.Handle];
        }

        /// <summary>
        /// An empty body in this stub, because the constructor already opens the libraries and
        /// registers the helpers. ToLua's Start does the remaining setup of the state.
        /// </summary>
        public void Start()
        {
        }

        int HelperRef(string name)
        {
            lua.RawGetInteger(KReg.Index, m_helpers);
            lua.PushString(name);
            lua.RawGet(-2);
            lua.Remove(-2);
            return lua.Ref(KReg.Index);
        }

        void AddFunc(string name, LuaCSFunction f)
        {
            lua.PushString(name);
            PushWrapped(f);
            lua.RawSet(-3);
        }

        void PushWrapped(LuaCSFunction f)
        {
            KeraLua.LuaFunction k = p => Trampoline(f, p);
            m_keep.Add(k);
            lua.RawGetInteger(KReg.Index, m_wrap);
            lua.PushCFunction(k);
            lua.PCall(1, 1, 0);
        }

        static int Trampoline(LuaCSFunction f, IntPtr p)
        {
            int n;
            try
            {
                n = f(p);
            }
            catch (Exception e)
            {
                n = LuaDLL.toluaL_exception(p, e);
            }
            if (s_error == null)
            {
                return n;
            }
            string msg = s_error;
            s_error = null;
            KLua l = KLua.FromIntPtr(p);
            l.SetTop(0);
            l.PushLightUserData(Sentinel);
            PushStr(l, msg);
            return 2;
        }

        // ---- modules and classes ----

        void PushModule()
        {
            if (m_modules.Count == 0 || m_modules[m_modules.Count - 1] == 0)
            {
                lua.PushGlobalTable();
            }
            else
            {
                lua.RawGetInteger(KReg.Index, m_modules[m_modules.Count - 1]);
            }
        }

        public void BeginModule(string name)
        {
            if (name == null)
            {
                m_modules.Add(0);
                return;
            }
            PushModule();
            PushStr(lua, name);
            lua.NewTable();
            lua.PushCopy(-1);
            m_modules.Add(lua.Ref(KReg.Index));
            lua.RawSet(-3);
            lua.Pop(1);
        }

        public void EndModule()
        {
            int r = m_modules[m_modules.Count - 1];
            m_modules.RemoveAt(m_modules.Count - 1);
            if (r != 0)
            {
                lua.Unref(KReg.Index, r);
            }
        }

        static string ClassName(Type t)
        {
            if (!t.IsGenericType)
            {
                return t.Name;
            }
            string n = t.Name.Substring(0, t.Name.IndexOf('`'));
            foreach (Type a in t.GetGenericArguments())
            {
                n += "_" + ClassName(a);
            }
            return n;
        }

        void SetField(string key, int valueRef)
        {
            PushStr(lua, key);
            lua.RawGetInteger(KReg.Index, valueRef);
            lua.RawSet(-3);
        }

        public void BeginClass(Type t, Type baseType, Type third = null)
        {
            ClassInfo ci = new ClassInfo { type = t, baseType = baseType };
            lua.NewTable();
            ci.tref = lua.Ref(KReg.Index);
            m_classes[t] = ci;
            m_current = ci;
            lua.RawGetInteger(KReg.Index, ci.tref);
            SetField("__index", m_index);
            SetField("__newindex", m_newindex);
            SetField("__gc", m_gc);
            foreach (string k in new[] { ".get", ".set" })
            {
                PushStr(lua, k);
                lua.NewTable();
                lua.RawSet(-3);
            }
            PushStr(lua, ".cls");
            lua.PushBoolean(true);
            lua.RawSet(-3);
            lua.RawGetInteger(KReg.Index, m_static);
            lua.SetMetaTable(-2);
            PushStr(lua, ".type");
            PushAny(lua, t);
            lua.RawSet(-3);
            if (t != typeof(object) && t != typeof(Array))
            {
                PushModule();
                PushStr(lua, ClassName(t));
                lua.PushCopy(-3);
                lua.RawSet(-3);
                lua.Pop(1);
            }
            lua.Pop(1);
        }

        // An enum's values are userdata of the enum's type, as ToLua gives them.
        public void BeginEnum(Type t)
        {
            BeginClass(t, null);
        }

        public void EndEnum()
        {
            EndClass();
        }

        public void EndClass()
        {
            HashSet<ClassInfo> done = new HashSet<ClassInfo>();
            foreach (ClassInfo ci in m_classes.Values)
            {
                Link(ci, done);
            }
            m_current = null;
        }

        ClassInfo FindInfo(Type t)
        {
            for (; t != null; t = t.BaseType)
            {
                ClassInfo ci;
                if (m_classes.TryGetValue(t, out ci))
                {
                    return ci;
                }
            }
            return m_classes[typeof(object)];
        }

        void Link(ClassInfo ci, HashSet<ClassInfo> done)
        {
            if (!done.Add(ci) || ci.type == typeof(object))
            {
                return;
            }
            ClassInfo b = FindInfo(ci.baseType ?? ci.type.BaseType);
            Link(b, done);
            lua.RawGetInteger(KReg.Index, ci.tref);
            lua.RawGetInteger(KReg.Index, b.tref);
            PushStr(lua, ".base");
            lua.PushCopy(-2);
            lua.RawSet(-4);
            foreach (string mm in s_metaNames)
            {
                if (!ci.own.Contains(mm))
                {
                    PushStr(lua, mm);
                    PushStr(lua, mm);
                    lua.RawGet(-3);
                    lua.RawSet(-4);
                }
            }
            lua.Pop(2);
        }

        void RegIn(string table, string name, LuaCSFunction f)
        {
            lua.RawGetInteger(KReg.Index, m_current.tref);
            if (table != null)
            {
                PushStr(lua, table);
                lua.RawGet(-2);
            }
            PushStr(lua, name);
            PushWrapped(f);
            lua.RawSet(-3);
            lua.Pop(table != null ? 2 : 1);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            m_current.own.Add(name);
            RegIn(null, name, func);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            RegIn(".get", name, get);
            if (set != null)
            {
                RegIn(".set", name, set);
            }
        }

        public void RegConstant(string name, double d)
        {
            lua.RawGetInteger(KReg.Index, m_current.tref);
            PushStr(lua, name);
            PushNum(lua, d);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        // ---- C# objects as userdata ----

        void PushUserObject(KLua l, object o)
        {
            bool cache = !o.GetType().IsValueType;
            int id;
            if (cache && m_objIds.TryGetValue(o, out id))
            {
                l.RawGetInteger(KReg.Index, m_uds);
                if (l.RawGetInteger(-1, id) == KType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }
            if (m_freeIds.Count > 0)
            {
                id = m_freeIds.Pop();
                m_objs[id] = o;
            }
            else
            {
                id = m_objs.Count;
                m_objs.Add(o);
            }
            Marshal.WriteInt32(l.NewUserData(4), id);
            l.RawGetInteger(KReg.Index, FindInfo(o.GetType()).tref);
            l.SetMetaTable(-2);
            if (cache)
            {
                m_objIds[o] = id;
                l.RawGetInteger(KReg.Index, m_uds);
                l.PushCopy(-2);
                l.RawSetInteger(-2, id);
                l.Pop(1);
            }
        }

        int UserId(KLua l, int i)
        {
            if (l.RawLen(i) != 4 || !l.GetMetaTable(i))
            {
                return -1;
            }
            PushStr(l, ".cls");
            bool ours = l.RawGet(-2) == KType.Boolean;
            l.Pop(2);
            return ours ? Marshal.ReadInt32(l.ToUserData(i)) : -1;
        }

        internal void DropObject(KLua l, int i)
        {
            int id = UserId(l, i);
            if (id >= 0 && m_objs[id] != null)
            {
                int cur;
                if (m_objIds.TryGetValue(m_objs[id], out cur) && cur == id)
                {
                    m_objIds.Remove(m_objs[id]);
                }
                m_objs[id] = null;
            }
        }

        static int Gc(IntPtr p)
        {
            LuaState s = Get(p);
            KLua l = KLua.FromIntPtr(p);
            int id = s.UserId(l, 1);
            if (id >= 0)
            {
                s.DropObject(l, 1);
                s.m_freeIds.Push(id);
            }
            return 0;
        }

        static int ArrayLength(IntPtr p)
        {
            ToLua.Push(p, ((Array)ToLua.ToObject(p, 1)).Length);
            return 1;
        }

        static int ArrayGet(IntPtr p)
        {
            ToLua.Push(p, ((Array)ToLua.ToObject(p, 1)).GetValue((int)LuaDLL.lua_tonumber(p, 2)));
            return 1;
        }

        static int ArraySet(IntPtr p)
        {
            Array a = (Array)ToLua.ToObject(p, 1);
            a.SetValue(ToLua.CheckObject(p, 3, a.GetType().GetElementType()), (int)LuaDLL.lua_tonumber(p, 2));
            return 0;
        }

        static int ObjEq(IntPtr p)
        {
            LuaDLL.lua_pushboolean(p, Equals(ToLua.ToObject(p, 1), ToLua.ToObject(p, 2)));
            return 1;
        }

        // ---- conversions ----

        internal static void PushStr(KLua l, string s)
        {
            if (s == null)
            {
                l.PushNil();
            }
            else
            {
                l.PushBuffer(Encoding.UTF8.GetBytes(s));
            }
        }

        internal static string Str(KLua l, int i)
        {
            KType t = l.Type(i);
            if (t == KType.String)
            {
                return Encoding.UTF8.GetString(l.ToBuffer(i, false));
            }
            if (t != KType.Number)
            {
                return null;
            }
            l.PushCopy(i);
            string s = Encoding.UTF8.GetString(l.ToBuffer(-1, false));
            l.Pop(1);
            return s;
        }

        internal static void PushNum(KLua l, double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 9e15)
            {
                l.PushInteger((long)d);
            }
            else
            {
                l.PushNumber(d);
            }
        }

        void PushVec(KLua l, int kind, float x, float y, float z, float w)
        {
            l.CreateTable(0, 4);
            float[] vals = { x, y, z, w };
            for (int k = 0; k < 4 - (kind == 2 ? 0 : kind == 0 ? 1 : 2); k++)
            {
                PushStr(l, "xyzw".Substring(k, 1));
                l.PushNumber(vals[k]);
                l.RawSet(-3);
            }
            l.RawGetInteger(KReg.Index, m_vecMarks[kind]);
            l.SetMetaTable(-2);
        }

        object ToVec(KLua l, int i)
        {
            i = l.AbsIndex(i);
            if (!l.GetMetaTable(i))
            {
                return null;
            }
            int kind = -1;
            for (int k = 0; k < 3 && kind < 0; k++)
            {
                l.RawGetInteger(KReg.Index, m_vecMarks[k]);
                kind = l.RawEqual(-1, -2) ? k : -1;
                l.Pop(1);
            }
            l.Pop(1);
            float x = VecField(l, i, "x"), y = VecField(l, i, "y"), z = VecField(l, i, "z");
            return kind == 0 ? new UnityEngine.Vector3(x, y, z) : kind == 1 ? new UnityEngine.Vector2(x, y) : kind == 2 ? new UnityEngine.Quaternion(x, y, z, VecField(l, i, "w")) : null;
        }

        internal float VecField(KLua l, int i, string k)
        {
            i = l.AbsIndex(i);
            PushStr(l, k);
            l.RawGet(i);
            float f = (float)l.ToNumber(-1);
            l.Pop(1);
            return f;
        }

        internal bool HasField(KLua l, int i, string k)
        {
            i = l.AbsIndex(i);
            PushStr(l, k);
            bool has = l.RawGet(i) != KType.Nil;
            l.Pop(1);
            return has;
        }

        internal void PushAny(KLua l, object o)
        {
            switch (o)
            {
                case null:
                    l.PushNil();
                    return;
                case string s:
                    PushStr(l, s);
                    return;
                case bool b:
                    l.PushBoolean(b);
                    return;
                case LuaBaseRef r:
                    if (r.reference > 0 && r.GetLuaState() == this)
                    {
                        l.RawGetInteger(KReg.Index, r.reference);
                    }
                    else
                    {
                        l.PushNil();
                    }
                    return;
                case LuaByteBuffer bb:
                    l.PushBuffer(bb.buffer ?? new byte[0]);
                    return;
                case double or float:
                    PushNum(l, Convert.ToDouble(o));
                    return;
                case ulong u:
                    l.PushInteger((long)u);
                    return;
                case UnityEngine.Vector3 v:
                    PushVec(l, 0, v.x, v.y, v.z, 0);
                    return;
                case UnityEngine.Vector2 v2:
                    PushVec(l, 1, v2.x, v2.y, 0, 0);
                    return;
                case UnityEngine.Quaternion q:
                    PushVec(l, 2, q.x, q.y, q.z, q.w);
                    return;
                case UnityEngine.Object uo when uo == null:
                    l.PushNil();
                    return;
            }
            if (o.GetType().IsPrimitive)
            {
                l.PushInteger(Convert.ToInt64(o));
            }
            else
            {
                PushUserObject(l, o);
            }
        }

        internal LuaTable NewTableRef(KLua l, int i)
        {
            l.PushCopy(i);
            return new LuaTable(NewRef(l), this);
        }

        int NewRef(KLua l)
        {
            Collect();
            return l.Ref(KReg.Index);
        }

        internal object ToAny(KLua l, int i)
        {
            switch (l.Type(i))
            {
                case KType.Boolean:
                    return l.ToBoolean(i);
                case KType.Number:
                    return l.ToNumber(i);
                case KType.String:
                    return Str(l, i);
                case KType.Table:
                    return ToVec(l, i) ?? NewTableRef(l, i);
                case KType.Function:
                    l.PushCopy(i);
                    return new LuaFunction(NewRef(l), this);
                case KType.UserData:
                    int id = UserId(l, i);
                    return id >= 0 ? m_objs[id] : null;
            }
            return null;
        }

        // ---- calls from C# ----

        object[] PCallTop(int top, int nargs)
        {
            if (lua.PCall(nargs, -1, top + 1) != KeraLua.LuaStatus.OK)
            {
                string msg = Str(lua, -1) ?? "error object is not a string";
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            int n = lua.GetTop() - top - 1;
            object[] r = new object[n];
            for (int k = 0; k < n; k++)
            {
                r[k] = ToAny(lua, top + 2 + k);
            }
            lua.SetTop(top);
            return r;
        }

        // Puts the traceback and the function on the stack; the arguments follow. Gives the top before them.
        internal int BeginCall(int fref)
        {
            int top = lua.GetTop();
            lua.CheckStack(4);
            lua.RawGetInteger(KReg.Index, m_traceback);
            lua.RawGetInteger(KReg.Index, fref);
            return top;
        }

        internal void PushArg(object o)
        {
            lua.CheckStack(2);
            PushAny(lua, o);
        }

        // Calls the function above top with the arguments pushed since, and gives its results.
        internal object[] EndCall(int top)
        {
            return PCallTop(top, lua.GetTop() - top - 2);
        }

        internal object[] CallRef(int fref, object[] args)
        {
            int top = BeginCall(fref);
            foreach (object a in args)
            {
                PushArg(a);
            }
            return EndCall(top);
        }

        internal object TableGet(object t, object key)
        {
            object[] r = CallRef(m_get, new[] { t, key });
            return r.Length > 0 ? r[0] : null;
        }

        internal void TableSet(object t, object key, object value)
        {
            CallRef(m_set, new[] { t, key, value });
        }

        object[] Run(byte[] code, string name)
        {
            int top = lua.GetTop();
            lua.RawGetInteger(KReg.Index, m_traceback);
            if (lua.LoadBuffer(code, name) != KeraLua.LuaStatus.OK)
            {
                string msg = Str(lua, -1);
                lua.SetTop(top);
                throw new LuaException(msg);
            }
            return PCallTop(top, 0);
        }

        public object[] DoString(string chunk)
        {
            return Run(Encoding.UTF8.GetBytes(chunk), "LuaState.DoString");
        }

        static string LuaFileName(string name)
        {
            return name.EndsWith(".lua") ? name : name + ".lua";
        }

        public object[] DoFile(string fileName)
        {
            string file = LuaFileName(fileName);
            byte[] code = loader(file);
            if (code == null)
            {
                throw new LuaException("cannot open " + file);
            }
            return Run(code, "@" + file);
        }

        static int Searcher(IntPtr p)
        {
            LuaState s = Get(p);
            KLua l = KLua.FromIntPtr(p);
            string file = LuaFileName(ToLua.CheckString(p, 1));
            byte[] code = s.loader(file);
            if (code == null)
            {
                PushStr(l, "\n\tno file '" + file + "' from the LuaState loader");
                return 1;
            }
            if (l.LoadBuffer(code, "@" + file) != KeraLua.LuaStatus.OK)
            {
                return LuaDLL.luaL_throw(p, Str(l, -1));
            }
            PushStr(l, file);
            return 2;
        }

        object GetPath(string name)
        {
            lua.PushGlobalTable();
            object cur = NewTableRef(lua, -1);
            lua.Pop(1);
            foreach (string part in name.Split('.'))
            {
                LuaTable t = cur as LuaTable;
                if (t == null)
                {
                    return null;
                }
                cur = TableGet(t, part);
                t.Dispose();
            }
            return cur;
        }

        public object this[string name]
        {
            get
            {
                return GetPath(name);
            }
            // The whole name, dots included, becomes a single key of the global table, so "a.b"
            // makes one global named "a.b". ToLua's setter splits a dotted path and stores into
            // the nested table, the way the getter here reads such paths.
            set
            {
                lua.PushGlobalTable();
                PushStr(lua, name);
                PushAny(lua, value);
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        public LuaTable GetTable(string name, bool logMiss = true)
        {
            object o = GetPath(name);
            if (o is LuaTable t)
            {
                return t;
            }
            if (logMiss)
            {
                Debugger.LogWarning("Lua table " + name + " not exists");
            }
            return null;
        }

        public LuaFunction GetFunction(string name, bool logMiss = true)
        {
            object o = GetPath(name);
            if (o is LuaFunction f)
            {
                return f;
            }
            if (logMiss)
            {
                Debugger.LogWarning("Lua function " + name + " not exists");
            }
            return null;
        }

        public void Collect()
        {
            int r;
            while (deadRefs.TryDequeue(out r))
            {
                lua.Unref(KReg.Index, r);
            }
        }

        public void LuaGC()
        {
            Collect();
            lua.GarbageCollector(KeraLua.LuaGC.Collect, 0);
        }

        public void Dispose()
        {
            lua.Close();
            s_states.Remove(L);
            L = IntPtr.Zero;
        }
    }
}
