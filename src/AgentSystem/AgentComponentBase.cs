using Autofac;

namespace AgentSystem
{
    /// <summary>
    /// AgentComponentBase is a part of an agent that scripts call; it forwards to an action from
    /// the container.
    /// </summary>
    public abstract class AgentComponentBase
    {
        public Agent Owner;

        /// <summary>A non-singleton action is new for each component that asks.</summary>
        public T GetAction<T>()
        {
            return Autofac.DependencyInjection.Container.Resolve<T>();
        }
    }
}
