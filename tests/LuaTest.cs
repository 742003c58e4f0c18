using System;
using UnityEngine;
using Xunit;

// The engine's scene, the container and the window manager are shared, as in the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts a new system for each test and runs Lua chunks in it, as the program runs a script.
    /// Entity(name) makes a scene object and an agent that takes it over, its Transform bound.
    /// </summary>
    public abstract class LuaTest
    {
        protected readonly AgentSystem.AgentSystem system = new AgentSystem.AgentSystem();

        protected LuaTest()
        {
            Lua(@"import('Stubs', 'UnityEngine')
                function Entity(name)
                    local go, a = GameObject(name), CreateAgent()
                    a.Transform.Bind(a.Creator.CreateEntityByGameObjectName(name))
                    return a, go
                end");
        }

        protected object[] Lua(string chunk) => system._lua.DoString(chunk);

        protected static void Near(float x, float y, float z, object actual)
        {
            var v = Assert.IsType<Vector3>(actual);
            Assert.Equal(x, v.x, 3);
            Assert.Equal(y, v.y, 3);
            Assert.Equal(z, v.z, 3);
        }
    }
}
