/*
 * Declares the bridge between windows and their Lua side: LuaInstance pairs a Lua table with an
 * index string, and INLuaUIBridge creates that instance for a window, forwards lifecycle calls to
 * the table and disposes it.
 */
namespace QuariNex
{
    public struct LuaInstance
    {
        public NLua.LuaTable tbInstance;
        public string index;
    }

    public interface INLuaUIBridge
    {
        LuaInstance NewInstance(global::WindowBase<GComponent> winbase);
        void InitWidget(NLua.LuaTable luaObj, global::WindowBase<GComponent> winbase);
        void RealseWidget(NLua.LuaTable luaObj);

        void OnEnable(NLua.LuaTable luaObj);
        void OnDisable(NLua.LuaTable luaObj);
        void OnShow(NLua.LuaTable luaObj);
        void OnUpdate(NLua.LuaTable luaObj, float time);
        void OnHide(NLua.LuaTable luaObj);
        void Dispose(LuaInstance instance);
    }

}
