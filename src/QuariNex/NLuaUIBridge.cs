/*
 * Connects Lua window classes to C# windows through one shared bridge. SetLuaEnv takes the Lua
 * state from the agent system, and NewInstance builds a Lua object for a window under a numbered
 * global name. The hook methods call that object's functions by name, and Dispose releases the
 * global. SetLuaEnv must run before NewInstance or Dispose, since both use _lua.
 */
using AgentSystem;
using NLua;

namespace QuariNex
{
    public class NLuaUIBridge : INLuaUIBridge
    {
        public string luaObjStr = "luaObj";
        private static NLuaUIBridge m_oInstance;
        public Lua _lua;

        public static NLuaUIBridge Instance
        {
            get
            {
                if (m_oInstance == null)
                {
                    m_oInstance = new NLuaUIBridge();
                }
                return m_oInstance;
            }
        }

        public void SetLuaEnv()
        {
            _lua = AgentSystem.AgentSystem.singleton._lua;
        }

        /// <summary>
        /// Shared by all windows and only ever incremented, so each Lua object gets a distinct
        /// global name such as luaObj0, then luaObj1.
        /// </summary>
        private static int instancIndex = 0;

        public LuaInstance NewInstance(WindowBase<GComponent> winbase)
        {
            // Sets the global winClass from the window's WindowType. The next statement relies on
            // it immediately, and each call overwrites it.
            _lua.DoString(" winClass = ViewManager.GetWindowClass(" + winbase.WindowType + ")");
            var _luaInstance = new LuaInstance();
            var instanceName = instancIndex.ToString();
            _lua.DoString(" " + luaObjStr + instanceName + "= winClass:New()");
            var t = _lua.GetTable(luaObjStr + instanceName);
            _luaInstance.index = instanceName;
            _luaInstance.tbInstance = t;
            instancIndex++;
            // The package path comes from the new object's mPackagePath field; if the field is
            // missing, the lookup yields null and ToString throws.
            UIPackage.AddPackage(t["mPackagePath"].ToString());

            return _luaInstance;
        }

        public void InitWidget(LuaTable luaObj, WindowBase<GComponent> winbase)
        {
            // Each hook looks up a function by name on the Lua table and returns quietly if it is
            // absent. Otherwise it calls the function with the table as the first argument, so the
            // function runs as a method of that object.
            var hook = luaObj["InitWidget"] as LuaFunction;
            if (hook == null)
            {
                return;
            }

            // The cast requires winbase to be a Window3DBaseLua when Is3DUI is true and a
            // WindowBaseLua otherwise; any other type throws InvalidCastException.
            if (winbase.Is3DUI())
            {
                var win = (Window3DBaseLua) winbase;
                hook.Call(luaObj, win);
            }
            else
            {
                var win = (WindowBaseLua) winbase;
                hook.Call(luaObj, win);
            }
        }

        public void RealseWidget(LuaTable luaObj)
        {
            var hook = luaObj["RealseWidget"] as LuaFunction;
            if (hook == null)
            {
                return;
            }

            hook.Call(luaObj);
        }

        public void OnShow(LuaTable luaObj)
        {
            var hook = luaObj["OnShow"] as LuaFunction;
            if (hook == null)
            {
                return;
            }

            hook.Call(luaObj);
        }

        public void OnUpdate(LuaTable luaObj, float time)
        {
            var hook = luaObj["OnUpdate"] as LuaFunction;
            if (hook == null)
            {
                return;
            }

            hook.Call(luaObj, time);
        }

        public void OnHide(LuaTable luaObj)
        {
            var hook = luaObj["OnHide"] as LuaFunction;
            if (hook == null)
            {
                return;
            }

            hook.Call(luaObj);
        }

        public void OnEnable(LuaTable luaObj)
        {
            var hook = luaObj["OnEnable"] as LuaFunction;
            if (hook == null)
            {
                return;
            }

            hook.Call(luaObj);
        }

        public void OnDisable(LuaTable luaObj)
        {
            var hook = luaObj["OnDisable"] as LuaFunction;
            if (hook == null)
            {
                return;
            }

            hook.Call(luaObj);
        }

        /// <summary>
        /// Disposes the table held in _G under this instance's name, then sets that global to nil
        /// so Lua no longer refers to the object.
        /// </summary>
        public void Dispose(LuaInstance instance)
        {
            ((LuaTable) ((LuaTable) _lua["_G"])[luaObjStr + instance.index]).Dispose();
            _lua.DoString($"{luaObjStr + instance.index} = nil");
        }
    }
}
