/*
 * Exposes window management to Lua scripts as agent functions marked for server and client access
 * with no network protocol. Window types are registered with a Lua-backed class chosen by a 3D
 * flag, then shown, closed or all closed through WindowManager. ShowWindow hands the tbInstance
 * table of the window's _luaObj back to the script.
 */
using AgentSystem;
using AgentAttributeInCSharp;

namespace AgentSystemExtension
{
    public class AgentComponent_View:AgentComponentBase

    {

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.SERVER_AND_CLIENT, FuncNetPro = FUNCNETPRO.NONE_NETPROTOCOL)]
        public void AddWindow(int windowType,bool is3D)
        {
            WindowAttribute newWindowAttribute = new WindowAttribute(windowType);
            if (is3D) newWindowAttribute.SetTypeClass(typeof(Window3DBaseLua));
            else newWindowAttribute.SetTypeClass(typeof(WindowBaseLua));
            WindowManager.Instance.AddLuaWindowType(newWindowAttribute);

        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.SERVER_AND_CLIENT, FuncNetPro = FUNCNETPRO.NONE_NETPROTOCOL)]
        public NLua.LuaTable ShowWindow(int windowType)
        {
            var windownBase = WindowManager.Instance.ShowWindow(windowType, null);
            // Is3DUI picks which class to cast to; if the window is not that Lua class, the
            // as-cast yields null and the method returns null rather than a table.
            if (windownBase.Is3DUI())
            {
               var window3DBase = windownBase as Window3DBaseLua;
                if (window3DBase == null)
                    return null;
                return window3DBase._luaObj.tbInstance;
            }
            else
            {
                var windowBase = windownBase as WindowBaseLua;
                if (windowBase == null)
                    return null;
               return windowBase._luaObj.tbInstance;
            }
        }

        [AgentAttriInFunction(LuaAccess=LUAACCESSTYPE.SERVER_AND_CLIENT,FuncNetPro=FUNCNETPRO.NONE_NETPROTOCOL)]
        public void CloseWindow(int windowType)
        {
            WindowManager.Instance.CloseWindow(windowType);

        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.SERVER_AND_CLIENT, FuncNetPro = FUNCNETPRO.NONE_NETPROTOCOL)]
        public void SetLuaEnv()
        {
            QuariNex.NLuaUIBridge.Instance.SetLuaEnv();
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.SERVER_AND_CLIENT, FuncNetPro = FUNCNETPRO.NONE_NETPROTOCOL)]
        public void CloseAllOpenWindow()
        {
            WindowManager.Instance.CloseAllOpenWindow();
        }

    }
}
