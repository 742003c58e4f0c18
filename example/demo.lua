-- Uses each component once and prints what comes back. Run from the repository root:
--   dotnet run --project example -- example/demo.lua
import('Stubs', 'UnityEngine')

-- Creator and Transform: a model from the blank placeholder prefab Resources/Cube.prefab, moved.
local cube = CreateAgent()
local cubeId = cube.Creator.CreateModelByResID('Cube', function() print('Cube loaded') end)
print('cube agent', cubeId, 'object', GameObject.Find('Cube(Clone)').name)
cube.Transform.Bind(cubeId)
cube.Transform.SetPosition(1, 2, 3)
cube.Transform.SetEulerAngles(0, 90, 0)
print('cube position', cube.Transform.GetPosition():ToString(), 'forward', cube.Transform.GetChildDirection('', 4):ToString())

-- Creator: a scene object taken over by name.
GameObject('Door')
local door = CreateAgent()
print('door agent', door.Creator.CreateEntityByGameObjectName('Door'))

-- EntityLink: the two entities linked.
print('linked', cube.EntityLink.AddEntityLink(cube.id, door.id), 'again', cube.EntityLink.AddEntityLink(door.id, cube.id))

-- Util: a layer pair ignored and restored, and a colour parsed.
cube.Util.SetIgnoreLayerCollision(8, 9, true)
print('layers 8 and 9 ignored', Physics.GetIgnoreLayerCollision(8, 9))
cube.Util.RecoverLayerState()
print('layers 8 and 9 ignored', Physics.GetIgnoreLayerCollision(8, 9))
print('colour', cube.Util.ToColor('#ff8000'):ToString())

-- View: a window whose behaviour is this Lua class; its package is the placeholder example/UI/Demo.txt.
local view = CreateAgent().View
view.SetLuaEnv()
local DemoWindow = { mPackageName = 'Demo', mComponentName = 'Main', mPackagePath = 'example/UI/Demo.txt' }
DemoWindow.__index = DemoWindow
function DemoWindow:New() return setmetatable({ frames = 0 }, self) end
function DemoWindow:InitWidget(window)
    print('InitWidget', window.View.name)
    window:SetNewCloseEventHandle()
end
function DemoWindow:OnEnable() print('OnEnable') end
function DemoWindow:OnShow() print('OnShow') end
function DemoWindow:OnUpdate(time)
    self.frames = self.frames + 1
    if self.frames == 3 then
        print('OnUpdate', string.format('3 frames of %.3f s', time))
        view.CloseWindow(1)
    end
end
function DemoWindow:OnHide() print('OnHide') end
function DemoWindow:OnDisable() print('OnDisable') end
function DemoWindow:RealseWidget() print('RealseWidget') end

ViewManager = { GetWindowClass = function(windowType) return DemoWindow end }
view.AddWindow(1, false)
print('shown', view.ShowWindow(1).frames)
