using System;
using System.Linq;
using AgentAttributeInCSharp;
using NLua;

namespace AgentSystem
{
    /// <summary>
    /// AgentSystem is what the engine starts: it holds the Lua state that scripts run in and the
    /// agent manager. Scripts import engine types through the CLR package and make agents with the
    /// global CreateAgent().
    /// </summary>
    public class AgentSystem
    {
        public static AgentSystem singleton;
        public Lua _lua;
        public AgentManager manager = new AgentManager();

        // Every agent carries one of each component class.
        private static readonly Type[] componentTypes = typeof(AgentComponentBase).Assembly.GetTypes()
            .Where(type => type.IsSubclassOf(typeof(AgentComponentBase))).ToArray();

        // A global the agent table is built under, cleared before CreateAgent returns.
        private const string AgentTable = "__agent";

        public AgentSystem()
        {
            singleton = this;
            _lua = new Lua();
            _lua.LoadCLRPackage();
            _lua.RegisterFunction("CreateAgent", this, typeof(AgentSystem).GetMethod(nameof(CreateAgent)));
        }

        /// <summary>
        /// Makes an agent with every component. The table holds its id and, for each component, a
        /// table named after the class's suffix with the component's [AgentAttriInFunction]
        /// methods bound to it, so a script calls them with a dot: a.Transform.SetPosition(1, 2, 3).
        /// </summary>
        public LuaTable CreateAgent()
        {
            var agent = manager.CreateAgent();
            _lua.NewTable(AgentTable);
            _lua[AgentTable + ".id"] = agent.id;
            foreach (var type in componentTypes)
            {
                var component = (AgentComponentBase)Activator.CreateInstance(type);
                component.Owner = agent;
                var path = AgentTable + "." + type.Name.Substring(type.Name.IndexOf('_') + 1);
                _lua.NewTable(path);
                foreach (var method in type.GetMethods().Where(method => method.IsDefined(typeof(AgentAttriInFunction), true)))
                {
                    _lua.RegisterFunction(path + "." + method.Name, component, method);
                }
            }
            var table = _lua.GetTable(AgentTable);
            _lua[AgentTable] = null;
            return table;
        }
    }
}
