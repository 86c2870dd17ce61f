// Stand-in for ToLua's references to Lua values (tables, functions), byte buffers and LuaException.
using System;
using System.Collections;
using System.Collections.Generic;
using KType = KeraLua.LuaType;
using KReg = KeraLua.LuaRegistry;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string msg) : base(msg)
        {
        }
    }

    public class LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buf)
        {
            buffer = buf;
        }
    }

    public class LuaBaseRef
    {
        internal int reference;
        protected LuaState luaState;

        internal LuaBaseRef(int r, LuaState state)
        {
            reference = r;
            luaState = state;
        }

        ~LuaBaseRef()
        {
            if (reference > 0)
            {
                luaState.deadRefs.Enqueue(reference);
            }
        }

        public LuaState GetLuaState()
        {
            return luaState;
        }

        internal bool Alive
        {
            get { return reference > 0 && luaState.L != IntPtr.Zero; }
        }

        public void Dispose()
        {
            if (Alive)
            {
                luaState.lua.Unref(KReg.Index, reference);
            }
            reference = 0;
            GC.SuppressFinalize(this);
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(int r, LuaState state) : base(r, state)
        {
        }

        public object this[string key]
        {
            get { return luaState.TableGet(this, key); }
            set { luaState.TableSet(this, key, value); }
        }

        public int Length
        {
            get
            {
                if (!Alive)
                {
                    return 0;
                }
                luaState.lua.RawGetInteger(KReg.Index, reference);
                int n = (int)luaState.lua.RawLen(-1);
                luaState.lua.Pop(1);
                return n;
            }
        }

        public LuaFunction GetLuaFunction(string name)
        {
            return this[name] as LuaFunction;
        }

        public LuaDictTable ToDictTable()
        {
            List<DictionaryEntry> list = new List<DictionaryEntry>();
            if (Alive)
            {
                KeraLua.Lua l = luaState.lua;
                l.RawGetInteger(KReg.Index, reference);
                l.PushNil();
                while (l.Next(-2))
                {
                    list.Add(new DictionaryEntry(luaState.ToAny(l, -2), luaState.ToAny(l, -1)));
                    l.Pop(1);
                }
                l.Pop(1);
            }
            return new LuaDictTable(list);
        }

        public LuaArrayTable ToArrayTable()
        {
            List<object> list = new List<object>();
            if (Alive)
            {
                KeraLua.Lua l = luaState.lua;
                l.RawGetInteger(KReg.Index, reference);
                long n = l.RawLen(-1);
                for (long i = 1; i <= n; i++)
                {
                    l.RawGetInteger(-1, i);
                    list.Add(luaState.ToAny(l, -1));
                    l.Pop(1);
                }
                l.Pop(1);
            }
            return new LuaArrayTable(list);
        }
    }

    public class LuaDictTable : IEnumerable<DictionaryEntry>
    {
        readonly List<DictionaryEntry> m_list;

        internal LuaDictTable(List<DictionaryEntry> list)
        {
            m_list = list;
        }

        public IEnumerator<DictionaryEntry> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        /// <summary>
        /// An empty body in this stub, because the entries were already copied into a list when the
        /// view was made. ToLua's LuaDictTable holds a reference to the table and its Dispose
        /// releases it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class LuaArrayTable : IEnumerable<object>
    {
        readonly List<object> m_list;

        internal LuaArrayTable(List<object> list)
        {
            m_list = list;
        }

        public int Length
        {
            get { return m_list.Count; }
        }

        public IEnumerator<object> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        // Between BeginPCall and EndPCall: the stack's top before the call, then the results of PCall.
        int m_top = -1;
        readonly Queue<object> m_results = new Queue<object>();
        // A value pushed outside a call waits for CheckObject, as it would wait on ToLua's stack.
        readonly List<object> m_kept = new List<object>();

        internal LuaFunction(int r, LuaState state) : base(r, state)
        {
        }

        // As ToLua: the function goes on the Lua stack, each Push puts its value there at once, PCall calls.
        public void BeginPCall()
        {
            if (!Alive)
            {
                throw new LuaException("the Lua function has been disposed");
            }
            m_results.Clear();
            m_top = luaState.BeginCall(reference);
        }

        public void Push(object o)
        {
            if (m_top < 0)
            {
                m_kept.Add(o);
            }
            else
            {
                luaState.PushArg(o);
            }
        }

        public void PushObject(object o)
        {
            Push(o);
        }

        public void PushArgs(object[] args)
        {
            foreach (object o in args)
            {
                Push(o);
            }
        }

        public void PCall()
        {
            int top = m_top;
            m_top = -1;
            foreach (object o in luaState.EndCall(top))
            {
                m_results.Enqueue(o);
            }
        }

        /// <summary>
        /// Here this only clears the queued results, because PCall has already reset the Lua stack.
        /// In ToLua, EndPCall is the step that restores the stack top the call left behind.
        /// </summary>
        public void EndPCall()
        {
            m_results.Clear();
        }

        // The next result of the last PCall, else the last value pushed outside a call.
        public object CheckObject(Type t)
        {
            object v = null;
            if (m_results.Count > 0)
            {
                v = m_results.Dequeue();
            }
            else if (m_kept.Count > 0)
            {
                v = m_kept[m_kept.Count - 1];
                m_kept.RemoveAt(m_kept.Count - 1);
            }
            return ToLua.ChangeType(v, t);
        }

        public object[] Call(params object[] args)
        {
            if (!Alive)
            {
                throw new LuaException("the Lua function has been disposed");
            }
            return luaState.CallRef(reference, args);
        }
    }
}
