/*
 * Runs the non-3D counterpart of Window3DBaseLua: its lifecycle calls are forwarded to a Lua
 * object that the shared NLuaUIBridge creates during Init. The table's mPackageName,
 * mComponentName and mPackagePath are copied into the window's fields. The bridge is assigned in a
 * field initializer rather than in the constructor, and it serves the same role.
 */
using QuariNex;

public class WindowBaseLua : WindowBase<GComponent>
{
    public LuaInstance _luaObj;
    private INLuaUIBridge Invoke = NLuaUIBridge.Instance;

    public WindowBaseLua()
    {
        IsLuaWindow = true;
        IsSingle = false;
    }

    /// <summary>
    /// Removing before adding keeps the close button from ending up with two CloseEventHandle
    /// registrations.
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

    public override void OnShow()
    {
        thisWindow.Center(true);
        Invoke.OnShow(_luaObj.tbInstance);
    }

    /// <summary>
    /// base.Update runs before the Lua OnUpdate hook receives the same time value.
    /// </summary>
    public override void Update(float time)
    {
        base.Update(time);
        Invoke.OnUpdate(_luaObj.tbInstance, time);
    }

    public override void OnHide()
    {
        Invoke.OnHide(_luaObj.tbInstance);
    }

    public virtual void CloseEventHandle()
    {
        Hide();
    }

    public GComponent View
    {
        get { return ui; }
    }

    /// <summary>
    /// Hides first, then disposes the Lua table and clears its global, but only while tbInstance is
    /// still set. The bridge hooks read tbInstance, so they must not run after Close.
    /// </summary>
    public void Close()
    {
        Hide();
        if (_luaObj.tbInstance != null)
        {
            _luaObj.tbInstance.Dispose();
            _luaObj.tbInstance = null;
            Invoke.Dispose(_luaObj);
        }
    }
}
