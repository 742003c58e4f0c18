using System;
using System.Collections.Generic;
using System.Linq;
using QuariNex;

/// <summary>
/// Names the class that shows a window type.
/// </summary>
public class WindowAttribute : Attribute
{
    public int WindowType;
    public Type TypeClass;

    public WindowAttribute(int windowType)
    {
        WindowType = windowType;
    }

    public void SetTypeClass(Type typeClass)
    {
        TypeClass = typeClass;
    }
}

/// <summary>
/// WindowManager keeps the registered window types and the open windows, shows and closes them,
/// and updates the shown ones each frame.
/// </summary>
public class WindowManager
{
    public static WindowManager Instance { get; } = new WindowManager();

    private readonly Dictionary<int, Type> windowTypes = new Dictionary<int, Type>();
    private readonly List<WindowBase<GComponent>> openWindows = new List<WindowBase<GComponent>>();

    public void AddLuaWindowType(WindowAttribute attribute)
    {
        windowTypes[attribute.WindowType] = attribute.TypeClass;
    }

    /// <summary>
    /// Opens a new window of the type's class, or shows a single one again; null with a logged
    /// error for an unknown type. data is for the window and unused by every class here.
    /// </summary>
    public WindowBase<GComponent> ShowWindow(int windowType, object data)
    {
        if (!windowTypes.TryGetValue(windowType, out var typeClass))
        {
            UnityEngine.Debug.LogError("ShowWindow: window type " + windowType + " is not registered");
            return null;
        }
        var window = openWindows.Find(open => open.WindowType == windowType && open.IsSingle);
        if (window != null)
        {
            window.Show();
            return window;
        }
        window = (WindowBase<GComponent>)Activator.CreateInstance(typeClass);
        window.Open(windowType);
        openWindows.Add(window);
        return window;
    }

    public void CloseWindow(int windowType)
    {
        openWindows.FindAll(open => open.WindowType == windowType).ForEach(Close);
    }

    public void CloseAllOpenWindow()
    {
        openWindows.ToList().ForEach(Close);
    }

    /// <summary>Each frame every shown window gets Update.</summary>
    public void Update(float time)
    {
        foreach (var window in openWindows.ToArray())
        {
            if (window.IsShowing)
            {
                window.Update(time);
            }
        }
    }

    // A Lua window's script instance is disposed through its own Close, after the widgets that
    // still use it are released.
    private void Close(WindowBase<GComponent> window)
    {
        openWindows.Remove(window);
        window.Release();
        (window as WindowBaseLua)?.Close();
        (window as Window3DBaseLua)?.Close();
    }
}
