/*
 * Runs a Lua window class through the window bridge and records each lifecycle hook it receives in
 * the Lua table log, so tests compare the comma-joined order of calls. The constructor hands the
 * package path to Lua, makes ViewManager return the same class for any window type, and sets up
 * the view before each test.
 */
using System;
using System.IO;
using NLua;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A Lua window class that logs its hooks, on the placeholder package UI/Panel.txt.
    /// </summary>
    public class ViewTests : LuaTest
    {
        public ViewTests()
        {
            system._lua["panelPath"] = Path.Combine(AppContext.BaseDirectory, "UI", "Panel.txt");
            Lua(@"log = {}
                local Panel = { mPackageName = 'Panel', mComponentName = 'Main', mPackagePath = panelPath }
                Panel.__index = Panel
                function Panel:New() return setmetatable({}, self) end
                for _, hook in ipairs({ 'InitWidget', 'OnEnable', 'OnShow', 'OnUpdate', 'OnHide', 'OnDisable', 'RealseWidget' }) do
                    Panel[hook] = function(self, window)
                        table.insert(log, hook)
                        if hook == 'InitWidget' then self.window = window end
                    end
                end
                ViewManager = { GetWindowClass = function(windowType) return Panel end }
                view = CreateAgent().View
                view.SetLuaEnv()");
        }

        private string Log() => (string)Lua("return table.concat(log, ',')")[0];

        // The bridge keeps each script instance in a global luaObj<n> until the window disposes it.
        private bool InstanceLeft() => (bool)Lua("for name in pairs(_G) do if name:find('^luaObj') then return true end end return false")[0];

        [Fact]
        public void WindowRunsItsLifeCycleAndHidesByItsCloseButton()
        {
            // Showing runs InitWidget, OnEnable and OnShow in that order, and InitWidget stores
            // the C# window on the Lua instance.
            var shown = Lua("view.AddWindow(7, false) window = view.ShowWindow(7) return window");
            Assert.IsType<WindowBaseLua>(Assert.IsType<LuaTable>(shown[0])["window"]);
            Assert.Equal("InitWidget,OnEnable,OnShow", Log());

            WindowManager.Instance.Update(0.1f);
            WindowManager.Instance.Update(0.1f);
            // One click hides the window; calling SetNewCloseEventHandle twice and clicking twice
            // more adds no second OnHide, and the update after hiding adds no OnUpdate.
            Lua(@"local click = window.window.View:GetChild('closeButton').onClick
                click:Call()
                window.window:SetNewCloseEventHandle() window.window:SetNewCloseEventHandle()
                click:Call() click:Call()");
            WindowManager.Instance.Update(0.1f);
            Assert.Equal("InitWidget,OnEnable,OnShow,OnUpdate,OnUpdate,OnHide,OnDisable", Log());

            // Closing adds only RealseWidget and leaves no luaObj global behind.
            Lua("view.CloseWindow(7)");
            Assert.Equal("InitWidget,OnEnable,OnShow,OnUpdate,OnUpdate,OnHide,OnDisable,RealseWidget", Log());
            Assert.False(InstanceLeft());
        }

        [Fact]
        public void CloseAllOpenWindowReleasesA3DWindow()
        {
            // A window added with true is the 3D kind; CloseAllOpenWindow then hides, disables and
            // releases it with no update in between.
            var shown = Lua("view.AddWindow(8, true) return view.ShowWindow(8)");
            Assert.IsType<Window3DBaseLua>(((LuaTable)shown[0])["window"]);

            Lua("view.CloseAllOpenWindow()");
            Assert.Equal("InitWidget,OnEnable,OnShow,OnHide,OnDisable,RealseWidget", Log());
            Assert.False(InstanceLeft());
        }
    }
}
