// Stand-in for Xamarin.Forms: DependencyService (platform implementations registered in code or by [assembly: Dependency]).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Xamarin.Forms
{
    public enum DependencyFetchTarget
    {
        GlobalInstance,
        NewInstance
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType)
        {
            Implementor = implementorType;
        }

        internal Type Implementor { get; }
    }

    public static class DependencyService
    {
        private static readonly object s_gate = new object();
        private static readonly List<Type> s_types = new List<Type>();
        private static readonly Dictionary<Type, object> s_instances = new Dictionary<Type, object>();
        private static bool s_scanned;

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            lock (s_gate)
            {
                Scan();
                if (fetchTarget == DependencyFetchTarget.GlobalInstance && s_instances.TryGetValue(typeof(T), out object instance))
                {
                    return (T)instance;
                }
                Type implementor = s_types.Find(t => typeof(T).IsAssignableFrom(t));
                if (implementor == null)
                {
                    return null;
                }
                var created = (T)Activator.CreateInstance(implementor);
                if (fetchTarget == DependencyFetchTarget.GlobalInstance)
                {
                    s_instances[typeof(T)] = created;
                }
                return created;
            }
        }

        public static void Register<T>() where T : class => Register<T, T>();

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (s_gate)
            {
                s_types.Insert(0, typeof(TImpl));
                s_instances.Remove(typeof(T));
            }
        }

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            lock (s_gate)
            {
                s_instances[typeof(T)] = instance;
            }
        }

        private static void Scan()
        {
            if (s_scanned)
            {
                return;
            }
            s_scanned = true;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (DependencyAttribute attribute in assembly.GetCustomAttributes<DependencyAttribute>())
                {
                    s_types.Add(attribute.Implementor);
                }
            }
        }
    }
}
