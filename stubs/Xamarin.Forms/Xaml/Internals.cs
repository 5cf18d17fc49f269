// Stand-in for Xamarin.Forms: the service provider handed to markup extensions (value target, parents, name scopes,
// type resolver, root object, line info).
using System;
using System.Collections.Generic;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml.Internals
{
    public class XamlServiceProvider : IServiceProvider
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public object GetService(Type serviceType) => _services.TryGetValue(serviceType, out object service) ? service : null;

        public void Add(Type type, object service) => _services[type] = service;
    }

    /// <summary>Target object and property of a markup extension, the objects around it (innermost first) and the name scopes to search.</summary>
    public class SimpleValueTargetProvider : IProvideParentValues, IReferenceProvider
    {
        private readonly object[] _objectAndParents;
        private readonly IReadOnlyList<INameScope> _scopes;

        public SimpleValueTargetProvider(object[] objectAndParents, object targetProperty, INameScope scope)
            : this(objectAndParents, targetProperty, scope == null ? new INameScope[0] : new[] { scope })
        {
        }

        internal SimpleValueTargetProvider(object[] objectAndParents, object targetProperty, IReadOnlyList<INameScope> scopes)
        {
            if (objectAndParents == null || objectAndParents.Length == 0)
            {
                throw new ArgumentException("objectAndParents must contain the target object", nameof(objectAndParents));
            }
            _objectAndParents = objectAndParents;
            TargetProperty = targetProperty;
            _scopes = scopes;
        }

        public object TargetObject => _objectAndParents[0];

        public object TargetProperty { get; }

        public IEnumerable<object> ParentObjects => _objectAndParents;

        public object FindByName(string name)
        {
            foreach (INameScope scope in _scopes)
            {
                object found = scope.FindByName(name);
                if (found != null)
                {
                    return found;
                }
            }
            foreach (object parent in _objectAndParents)
            {
                if (parent is Element element)
                {
                    for (Element e = element; e != null; e = e.Parent)
                    {
                        object found = NameScope.GetNameScope(e)?.FindByName(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }
            return null;
        }
    }
}
