using QuariNex;

/// <summary>
/// WindowBase is an interface window built from a component of a UI package. WindowManager drives
/// its life cycle; the subclasses fill in the hooks.
/// </summary>
public abstract class WindowBase<T> where T : GComponent
{
    public int WindowType;
    public bool IsLuaWindow;
    // A single window is shown again rather than opened a second time.
    public bool IsSingle = true;

    protected string mPackageName;
    protected string mComponentName;
    protected string mPackagePath;
    protected T ui;
    protected Window thisWindow;
    protected GComponent _closeButton;

    public abstract void Init();
    public abstract void Realse();
    protected abstract void InitWidget();
    protected abstract void RealseWidget();
    protected abstract void OnAddListener();
    protected abstract void OnRemoveListener();
    public abstract void OnEnable();
    public abstract void OnDisable();
    public abstract void OnShow();
    public abstract void OnHide();

    public virtual void Update(float time)
    {
    }

    public virtual bool Is3DUI()
    {
        return false;
    }

    public bool IsShowing => thisWindow.isShowing;

    /// <summary>
    /// Init names the package and component, which are built before the widgets; the close button
    /// is the component's child "closeButton" when there is one.
    /// </summary>
    internal void Open(int windowType)
    {
        WindowType = windowType;
        Init();
        ui = (T)UIPackage.CreateObject(mPackageName, mComponentName);
        thisWindow = new Window { contentPane = ui };
        _closeButton = ui.GetChild("closeButton");
        InitWidget();
        OnAddListener();
        Show();
    }

    internal void Show()
    {
        if (thisWindow.isShowing)
        {
            return;
        }
        thisWindow.Show();
        OnEnable();
        OnShow();
    }

    public void Hide()
    {
        if (!thisWindow.isShowing)
        {
            return;
        }
        thisWindow.Hide();
        OnHide();
        OnDisable();
    }

    internal void Release()
    {
        Hide();
        OnRemoveListener();
        RealseWidget();
        Realse();
    }
}

/// <summary>
/// Window3DBase is a window placed in the 3D scene rather than on the screen.
/// </summary>
public abstract class Window3DBase<T> : WindowBase<T> where T : GComponent
{
    public override bool Is3DUI()
    {
        return true;
    }
}
