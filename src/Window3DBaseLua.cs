/*
 * Runs a 3D window whose behaviour lives in a Lua object. Init asks the shared bridge for a new
 * Lua instance and copies its package, component and path names. Every later lifecycle override
 * forwards to the bridge with that instance's table, so Init must run before them. Close disposes
 * the table and its global at most once.
 */
using QuariNex;
using UnityEngine;

public class Window3DBaseLua : Window3DBase<GComponent>
{
    public LuaInstance _luaObj;
    public Window3DBaseLua()
    {
        Invoke = NLuaUIBridge.Instance;
        IsLuaWindow = true;
        IsSingle = false;
    }

    private INLuaUIBridge Invoke;

    /// <summary>
    /// Removing before adding stops repeated calls from registering CloseEventHandle twice on the
    /// close button.
    /// </summary>
    public void SetNewCloseEventHandle()
    {
        if (_closeButton != null)
        {
            _closeButton.onClick.Remove(CloseEventHandle);
            _closeButton.onClick.Add(CloseEventHandle);
        }
    }

    public override void Init()
    {
        _luaObj = Invoke.NewInstance(this);
        // Each of these fields must exist on the Lua table; a missing one yields null and ToString
        // throws.
        mPackageName = _luaObj.tbInstance["mPackageName"].ToString();
        mComponentName = _luaObj.tbInstance["mComponentName"].ToString();
        mPackagePath = _luaObj.tbInstance["mPackagePath"].ToString();
    }

    public override void Realse()
    {
    }

    protected override void InitWidget()
    {
        Invoke.InitWidget(_luaObj.tbInstance, this);
    }

    protected override void RealseWidget()
    {
        Invoke.RealseWidget(_luaObj.tbInstance);
    }
    
    protected override void OnAddListener()
    {
    }

    protected override void OnRemoveListener()
    {
    }

    public override void OnEnable()
    {
        Invoke.OnEnable(_luaObj.tbInstance);
    }

    public override void OnDisable()
    {
        Invoke.OnDisable(_luaObj.tbInstance);
    }

    /// <summary>
    /// The window is centered before the Lua OnShow hook runs.
    /// </summary>
    public override void OnShow()
    {
        thisWindow.Center(true);
        Invoke.OnShow(_luaObj.tbInstance);
    }

    public override void Update(float time)
    {
        base.Update(time);
        Invoke.OnUpdate(_luaObj.tbInstance, time);
    }

    public override void OnHide()
    {
        Invoke.OnHide(_luaObj.tbInstance);
    }

    /// <summary>
    ///     关闭窗口的响应方法
    /// </summary>
    public virtual void CloseEventHandle()
    {
        Hide();
    }

    public GComponent View
    {
        get { return ui; }
    }

    /// <summary>
    ///     关闭窗口
    /// </summary>
    public void Close()
    {
        Hide();
        // Because of the null check, a second Close only hides the window; the table and its
        // global are disposed just once.
        if (_luaObj.tbInstance != null)
        {
            _luaObj.tbInstance.Dispose();
            _luaObj.tbInstance = null;
            Invoke.Dispose(_luaObj);
        }
    }
}
