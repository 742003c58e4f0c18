using System;
using System.Reflection;

namespace Autofac
{
    /// <summary>
    /// Marks a class for the container. Singleton = true shares one instance; otherwise every
    /// resolve makes a new one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public bool Singleton;
    }

    /// <summary>
    /// The one container, built on first use from the classes marked [Register], each as its
    /// interfaces.
    /// </summary>
    public static class DependencyInjection
    {
        public static readonly IContainer Container = Build();

        private static IContainer Build()
        {
            var builder = new ContainerBuilder();
            foreach (var type in typeof(DependencyInjection).Assembly.GetTypes())
            {
                var register = type.GetCustomAttribute<RegisterAttribute>();
                if (register == null)
                {
                    continue;
                }
                var registration = builder.RegisterType(type).AsImplementedInterfaces();
                if (register.Singleton)
                {
                    registration.SingleInstance();
                }
            }
            return builder.Build();
        }
    }
}
