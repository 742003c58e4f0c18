// The host's part of the engine and no more: starts the agent system on the Lua script named on
// the command line, then runs frames of 1/30 s for the seconds given after it (default 1), each
// advancing the tweens and updating the shown windows.
using System;
using System.Globalization;
using NLua.Exceptions;
using QuariNex.Tweening;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: Example <script.lua> [seconds]");
    return 2;
}
var frames = (int)((args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 1f) * 30);
const float frameTime = 1f / 30;
try
{
    new AgentSystem.AgentSystem()._lua.DoFile(args[0]);
    for (var frame = 0; frame < frames; frame++)
    {
        DOTween.ManualUpdate(frameTime);
        WindowManager.Instance.Update(frameTime);
    }
}
catch (LuaException e)
{
    Console.Error.WriteLine(e.Message);
    return 1;
}
return 0;
