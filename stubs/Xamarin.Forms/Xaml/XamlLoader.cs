// Stand-in for Xamarin.Forms: the run-time XAML loader behind LoadFromXaml. It reads the XAML embedded by the XAML build
// step (resource name = the file's path in its project, e.g. "src/UMappe/App.xaml"; a type finds its XAML through
// [assembly: XamlResourceId]) and builds the tree: elements, attribute values converted to the property types, markup
// extensions, attached properties, property elements, content properties, collections, resource dictionaries (Source= is
// relative to the including XAML's folder, or to the project root with a leading '/'), styles, templates, x:Name,
// x:Arguments/x:FactoryMethod and events wired to the code-behind.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Internals;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        /// <summary>Builds the tree of <paramref name="view"/> from the XAML embedded for <paramref name="callingType"/>.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            XamlLoader.Load(view, callingType);
            return view;
        }

        /// <summary>Builds the tree of <paramref name="view"/> from XAML text.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml)
        {
            XamlLoader.Load(view, xaml, Assembly.GetCallingAssembly());
            return view;
        }
    }

    internal sealed class XamlLoader
    {
        internal const string FormsUri = "http://xamarin.com/schemas/2014/forms";
        private const string X2009 = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const string X2006 = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string MarkupCompatibility = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        private static readonly HashSet<string> s_designNamespaces = new HashSet<string>
        {
            MarkupCompatibility, "http://xamarin.com/schemas/2014/forms/design", "http://schemas.microsoft.com/expression/blend/2008"
        };

        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> s_properties = new ConcurrentDictionary<(Type, string), PropertyInfo>();
        private static readonly object s_assemblyGate = new object();
        private static readonly HashSet<string> s_referencesLoaded = new HashSet<string>();
        private static Dictionary<string, List<string>> s_xmlns;
        private static int s_xmlnsAssemblyCount;
        private static bool s_baseDirectoryLoaded;

        private static readonly Dictionary<string, Type> s_xTypes = new Dictionary<string, Type>
        {
            { "String", typeof(string) }, { "Object", typeof(object) }, { "Boolean", typeof(bool) }, { "Byte", typeof(byte) },
            { "Int16", typeof(short) }, { "Int32", typeof(int) }, { "Int64", typeof(long) }, { "Single", typeof(float) },
            { "Double", typeof(double) }, { "Decimal", typeof(decimal) }, { "Char", typeof(char) }, { "TimeSpan", typeof(TimeSpan) },
            { "DateTime", typeof(DateTime) }, { "Uri", typeof(Uri) },
            { "Static", typeof(StaticExtension) }, { "StaticExtension", typeof(StaticExtension) },
            { "Reference", typeof(ReferenceExtension) }, { "ReferenceExtension", typeof(ReferenceExtension) },
            { "Type", typeof(TypeExtension) }, { "TypeExtension", typeof(TypeExtension) },
            { "Null", typeof(NullExtension) }, { "NullExtension", typeof(NullExtension) },
        };

        private readonly Assembly _assembly;
        private readonly string _path;
        private readonly object _root;
        private readonly List<object> _parents;
        private readonly List<INameScope> _scopes;
        private readonly List<Action> _deferred = new List<Action>();

        private XamlLoader(Assembly assembly, string path, object root, List<object> parents, List<INameScope> scopes)
        {
            _assembly = assembly;
            _path = path;
            _root = root;
            _parents = parents;
            _scopes = scopes;
            EnsureReferencesLoaded(assembly);
        }

        internal static void Load(object view, Type callingType)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }
            Assembly assembly = callingType.Assembly;
            string resource = FindResourceFor(callingType, out string path);
            if (resource == null)
            {
                throw new XamlParseException($"No embedded XAML found for type {callingType.FullName}");
            }
            LoadInto(view, ReadResource(assembly, resource), assembly, path);
        }

        internal static void Load(object view, string xaml, Assembly assembly)
        {
            LoadInto(view, xaml, assembly, null);
        }

        /// <summary>Loads the resource dictionary at a project path: an instance of its x:Class, else a new dictionary filled from it.</summary>
        internal static ResourceDictionary LoadResourceDictionary(string resourcePath, Assembly assembly)
        {
            resourcePath = resourcePath.Replace('\\', '/').TrimStart('/');
            foreach (Assembly candidate in new[] { assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Where(a => a != null).Distinct())
            {
                foreach (XamlResourceIdAttribute id in SafeAttributes(candidate))
                {
                    if (id.Type != null && typeof(ResourceDictionary).IsAssignableFrom(id.Type) && PathMatches(id.Path, resourcePath))
                    {
                        return (ResourceDictionary)Activator.CreateInstance(id.Type);
                    }
                }
            }
            foreach (Assembly candidate in new[] { assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Where(a => a != null).Distinct())
            {
                string name = FindResourceByPath(candidate, resourcePath);
                if (name != null)
                {
                    var dictionary = new ResourceDictionary();
                    LoadInto(dictionary, ReadResource(candidate, name), candidate, name);
                    return dictionary;
                }
            }
            throw new XamlParseException($"Resource '{resourcePath}' not found.");
        }

        private static void LoadInto(object view, string xaml, Assembly assembly, string path)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
            }
            catch (XmlException e)
            {
                throw new XamlParseException($"{path}: {e.Message}", null, e);
            }
            var loader = new XamlLoader(assembly, path, view, new List<object>(), new List<INameScope>());
            var scope = new NameScope();
            loader._scopes.Insert(0, scope);
            if (view is BindableObject bindable)
            {
                NameScope.SetNameScope(bindable, scope);
            }
            loader.Populate(view, document.Root);
            loader.RunDeferred();
        }

        /// <summary>Attributes that referenced a name defined later in the document are applied again at the end.</summary>
        private void RunDeferred()
        {
            foreach (Action action in _deferred.ToArray())
            {
                action();
            }
            _deferred.Clear();
        }

        // ---------------------------------------------------------------- resources

        private static IEnumerable<XamlResourceIdAttribute> SafeAttributes(Assembly assembly)
        {
            try
            {
                return assembly.GetCustomAttributes<XamlResourceIdAttribute>().ToList();
            }
            catch (Exception)
            {
                return Enumerable.Empty<XamlResourceIdAttribute>();
            }
        }

        private static string FindResourceFor(Type type, out string path)
        {
            foreach (XamlResourceIdAttribute id in SafeAttributes(type.Assembly))
            {
                if (id.Type == type)
                {
                    path = id.Path;
                    return id.ResourceId;
                }
            }
            // XAML embedded without generated code: find it by its x:Class
            foreach (string name in type.Assembly.GetManifestResourceNames())
            {
                if (!name.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string text = ReadResource(type.Assembly, name);
                int index = text.IndexOf("Class=\"" + type.FullName + "\"", StringComparison.Ordinal);
                if (index > 0)
                {
                    path = name;
                    return name;
                }
            }
            path = null;
            return null;
        }

        private static string FindResourceByPath(Assembly assembly, string resourcePath)
        {
            string[] names;
            try
            {
                names = assembly.GetManifestResourceNames();
            }
            catch (Exception)
            {
                return null;
            }
            string exact = names.FirstOrDefault(n => string.Equals(n.Replace('\\', '/'), resourcePath, StringComparison.OrdinalIgnoreCase));
            if (exact != null)
            {
                return exact;
            }
            string[] bySuffix = names.Where(n => PathMatches(n, resourcePath)).ToArray();
            return bySuffix.Length == 1 ? bySuffix[0] : null;
        }

        /// <summary>Same path, or the resource path ends with the wanted path at a folder boundary.</summary>
        private static bool PathMatches(string resource, string wanted)
        {
            if (resource == null)
            {
                return false;
            }
            resource = resource.Replace('\\', '/');
            return string.Equals(resource, wanted, StringComparison.OrdinalIgnoreCase)
                || resource.EndsWith("/" + wanted, StringComparison.OrdinalIgnoreCase);
        }

        private static string ReadResource(Assembly assembly, string name)
        {
            using (Stream stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    throw new XamlParseException($"Embedded resource '{name}' not found in {assembly.GetName().Name}.");
                }
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private string ResolveSourcePath(string source)
        {
            source = source.Replace('\\', '/');
            if (source.StartsWith("/", StringComparison.Ordinal) || _path == null)
            {
                return source.TrimStart('/');
            }
            string folder = _path.Replace('\\', '/');
            int slash = folder.LastIndexOf('/');
            folder = slash < 0 ? "" : folder.Substring(0, slash + 1);
            var parts = new List<string>();
            foreach (string part in (folder + source).Split('/'))
            {
                if (part == "..")
                {
                    if (parts.Count > 0)
                    {
                        parts.RemoveAt(parts.Count - 1);
                    }
                }
                else if (part != "." && part.Length > 0)
                {
                    parts.Add(part);
                }
            }
            return string.Join("/", parts);
        }

        // ---------------------------------------------------------------- types

        private static void EnsureReferencesLoaded(Assembly assembly)
        {
            if (assembly == null)
            {
                return;
            }
            lock (s_assemblyGate)
            {
                if (!s_referencesLoaded.Add(assembly.FullName))
                {
                    return;
                }
            }
            foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
            {
                if (reference.Name.StartsWith("System", StringComparison.Ordinal) || reference.Name.StartsWith("Microsoft", StringComparison.Ordinal)
                    || reference.Name == "netstandard" || reference.Name == "mscorlib")
                {
                    continue;
                }
                try
                {
                    EnsureReferencesLoaded(Assembly.Load(reference));
                }
                catch (Exception)
                {
                    // not there: types are searched in what is loaded
                }
            }
        }

        /// <summary>Loads the assemblies next to the program (a type named only in XAML may sit in one nobody loaded yet).</summary>
        private static bool LoadBaseDirectoryAssemblies()
        {
            lock (s_assemblyGate)
            {
                if (s_baseDirectoryLoaded)
                {
                    return false;
                }
                s_baseDirectoryLoaded = true;
            }
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    AssemblyName name = AssemblyName.GetAssemblyName(file);
                    if (loaded.Add(name.Name))
                    {
                        Assembly.Load(name);
                    }
                }
                catch (Exception)
                {
                    // not a loadable assembly
                }
            }
            return true;
        }

        private static List<string> XmlnsNamespaces(string uri)
        {
            lock (s_assemblyGate)
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (s_xmlns == null || s_xmlnsAssemblyCount != assemblies.Length)
                {
                    var map = new Dictionary<string, List<string>>();
                    foreach (Assembly assembly in assemblies)
                    {
                        IEnumerable<XmlnsDefinitionAttribute> definitions;
                        try
                        {
                            definitions = assembly.GetCustomAttributes<XmlnsDefinitionAttribute>().ToList();
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        foreach (XmlnsDefinitionAttribute definition in definitions)
                        {
                            if (!map.TryGetValue(definition.XmlNamespace, out List<string> list))
                            {
                                map[definition.XmlNamespace] = list = new List<string>();
                            }
                            if (!list.Contains(definition.ClrNamespace))
                            {
                                list.Add(definition.ClrNamespace);
                            }
                        }
                    }
                    s_xmlns = map;
                    s_xmlnsAssemblyCount = assemblies.Length;
                }
                return s_xmlns.TryGetValue(uri, out List<string> namespaces) ? namespaces : new List<string>();
            }
        }

        private Type ResolveType(XNamespace ns, string name, IList<Type> typeArguments, bool extension, IXmlLineInfo lineInfo)
        {
            Type type = TryResolveType(ns, name, typeArguments, extension);
            if (type == null && LoadBaseDirectoryAssemblies())
            {
                type = TryResolveType(ns, name, typeArguments, extension);
            }
            return type ?? throw new XamlParseException($"Type {name} not found in xmlns {ns.NamespaceName}", lineInfo);
        }

        private Type TryResolveType(XNamespace ns, string name, IList<Type> typeArguments, bool extension)
        {
            string uri = ns.NamespaceName;
            if ((uri == X2009 || uri == X2006) && (typeArguments == null || typeArguments.Count == 0))
            {
                return s_xTypes.TryGetValue(name, out Type xType) ? xType : null;
            }
            var namespaces = new List<string>();
            string assemblyName = null;
            if (uri.StartsWith("clr-namespace:", StringComparison.Ordinal) || uri.StartsWith("using:", StringComparison.Ordinal))
            {
                string spec = uri.Substring(uri.IndexOf(':') + 1);
                foreach (string part in spec.Split(';'))
                {
                    if (part.StartsWith("assembly=", StringComparison.Ordinal))
                    {
                        assemblyName = part.Substring(9);
                    }
                    else if (part.Length > 0)
                    {
                        namespaces.Add(part);
                    }
                }
            }
            else
            {
                namespaces.AddRange(XmlnsNamespaces(uri));
                if (uri == FormsUri && !namespaces.Contains("Xamarin.Forms"))
                {
                    namespaces.Add("Xamarin.Forms");
                }
            }
            string arity = typeArguments != null && typeArguments.Count > 0 ? "`" + typeArguments.Count : "";
            var names = extension ? new[] { name + "Extension", name } : new[] { name, name + "Extension" };
            foreach (string candidate in names)
            {
                foreach (string clrNamespace in namespaces)
                {
                    Type type = FindType(clrNamespace + "." + candidate + arity, assemblyName);
                    if (type != null)
                    {
                        return arity.Length > 0 ? type.MakeGenericType(typeArguments.ToArray()) : type;
                    }
                }
            }
            return null;
        }

        private Type FindType(string fullName, string assemblyName)
        {
            if (assemblyName != null)
            {
                Assembly named = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
                Type inNamed = named?.GetType(fullName);
                if (inNamed != null)
                {
                    return inNamed;
                }
            }
            Type type = _assembly?.GetType(fullName);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }
                type = assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>Resolves "prefix:Name" (or "Name" in the default namespace) in the scope of an element.</summary>
        private Type ResolveTypeName(string qualified, XElement scope, IXmlLineInfo lineInfo)
        {
            qualified = qualified.Trim();
            string prefix = "";
            string name = qualified;
            int colon = qualified.IndexOf(':');
            if (colon >= 0)
            {
                prefix = qualified.Substring(0, colon);
                name = qualified.Substring(colon + 1);
            }
            XNamespace ns = prefix.Length == 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(prefix);
            if (ns == null)
            {
                throw new XamlParseException($"Undeclared xmlns prefix '{prefix}'", lineInfo);
            }
            return ResolveType(ns, name, null, false, lineInfo);
        }

        private IList<Type> TypeArguments(XElement element)
        {
            string text = (string)element.Attribute(XName.Get("TypeArguments", X2009)) ?? (string)element.Attribute(XName.Get("TypeArguments", X2006));
            if (text == null)
            {
                return null;
            }
            return text.Split(',').Select(t => ResolveTypeName(t, element, element)).ToList();
        }

        internal static PropertyInfo FindClrProperty(Type type, string name)
        {
            return s_properties.GetOrAdd((type, name), key =>
            {
                PropertyInfo found = null;
                foreach (PropertyInfo p in key.Item1.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (p.Name == key.Item2 && p.GetIndexParameters().Length == 0
                        && (found == null || found.DeclaringType.IsAssignableFrom(p.DeclaringType)))
                    {
                        found = p;
                    }
                }
                return found;
            });
        }

        private static BindableProperty FindBindableProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null && field.FieldType == typeof(BindableProperty))
                {
                    return (BindableProperty)field.GetValue(null);
                }
                if (field == null)
                {
                    PropertyInfo property = t.GetProperty(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                    if (property != null && property.PropertyType == typeof(BindableProperty))
                    {
                        return (BindableProperty)property.GetValue(null);
                    }
                }
            }
            return null;
        }

        private static string ContentPropertyName(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                ContentPropertyAttribute attribute = t.GetCustomAttribute<ContentPropertyAttribute>(false);
                if (attribute != null)
                {
                    return attribute.Name;
                }
            }
            return null;
        }

        // ---------------------------------------------------------------- objects

        private static bool IsX(XNamespace ns) => ns.NamespaceName == X2009 || ns.NamespaceName == X2006;

        private static string XAttribute(XElement element, string name)
        {
            return (string)element.Attribute(XName.Get(name, X2009)) ?? (string)element.Attribute(XName.Get(name, X2006));
        }

        private static string DirectText(XElement element)
        {
            var text = new StringBuilder();
            foreach (XNode node in element.Nodes())
            {
                if (node is XText t)
                {
                    text.Append(t.Value);
                }
            }
            return text.ToString().Trim();
        }

        private static bool IsPropertyElement(XElement element) => element.Name.LocalName.Contains('.');

        private object CreateObject(XElement element)
        {
            IList<Type> typeArguments = TypeArguments(element);
            Type type = ResolveType(element.Name.Namespace, element.Name.LocalName, typeArguments, false, element);
            if (typeof(ElementTemplate).IsAssignableFrom(type) && !typeof(DataTemplateSelector).IsAssignableFrom(type)
                && element.Elements().Any(e => !IsPropertyElement(e)))
            {
                return CreateTemplate(type, element);
            }

            List<XElement> children = element.Elements().Where(e => !(IsX(e.Name.Namespace) && e.Name.LocalName == "Arguments")).ToList();
            string text = DirectText(element);
            if (children.Count == 0 && text.Length > 0 && IsTextConvertible(type))
            {
                object value = ConvertString(text, type, null, element, element);
                RegisterName(element, value);
                return value;
            }
            if (children.Count == 0 && text.Length == 0 && type == typeof(string))
            {
                return "";
            }

            XElement arguments = element.Elements().FirstOrDefault(e => IsX(e.Name.Namespace) && e.Name.LocalName == "Arguments");
            object[] args = arguments?.Elements().Select(e => CreateValue(e, null, null)).ToArray() ?? new object[0];
            string factory = XAttribute(element, "FactoryMethod");
            var consumed = new HashSet<string>();
            object instance;
            try
            {
                if (factory != null)
                {
                    if (factory.StartsWith(type.Name + ".", StringComparison.Ordinal))
                    {
                        factory = factory.Substring(type.Name.Length + 1);
                    }
                    MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(m => m.Name == factory && ArgumentsFit(m.GetParameters(), args))
                        ?? throw new XamlParseException($"No static method found for {type.FullName}::{factory} ({args.Length} arguments)", element);
                    instance = method.Invoke(null, ConvertArguments(method.GetParameters(), args));
                }
                else if (arguments != null)
                {
                    ConstructorInfo constructor = type.GetConstructors().FirstOrDefault(c => ArgumentsFit(c.GetParameters(), args))
                        ?? throw new XamlParseException($"No constructor found for {type.FullName} with {args.Length} arguments", element);
                    instance = constructor.Invoke(ConvertArguments(constructor.GetParameters(), args));
                }
                else if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null)
                {
                    instance = Activator.CreateInstance(type);
                }
                else if (element.Attribute("TargetType") != null && type.GetConstructor(new[] { typeof(Type) }) != null)
                {
                    instance = Activator.CreateInstance(type, ResolveTypeName(element.Attribute("TargetType").Value, element, element));
                    consumed.Add("TargetType");
                }
                else
                {
                    throw new XamlParseException($"Can not find a parameterless constructor for {type.FullName}", element);
                }
            }
            catch (TargetInvocationException e)
            {
                throw new XamlParseException($"Creating {type.FullName} failed: {e.InnerException?.Message}", element, e.InnerException);
            }
            Populate(instance, element, consumed);
            return instance;
        }

        private static bool ArgumentsFit(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
            {
                return false;
            }
            for (int i = 0; i < args.Length; i++)
            {
                object value = args[i];
                if (!ValueConverter.TryConvert(ref value, parameters[i].ParameterType, true))
                {
                    return false;
                }
            }
            return true;
        }

        private static object[] ConvertArguments(ParameterInfo[] parameters, object[] args)
        {
            var converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                object value = args[i];
                ValueConverter.TryConvert(ref value, parameters[i].ParameterType, true);
                converted[i] = value;
            }
            return converted;
        }

        private static bool IsTextConvertible(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(TimeSpan)
                || type == typeof(DateTime) || type == typeof(Uri) || Nullable.GetUnderlyingType(type) != null)
            {
                return true;
            }
            return type.GetCustomAttribute<TypeConverterAttribute>() != null
                || type.GetCustomAttribute<System.ComponentModel.TypeConverterAttribute>() != null;
        }

        private object CreateTemplate(Type type, XElement element)
        {
            var template = (ElementTemplate)Activator.CreateInstance(type);
            XElement content = element.Elements().First(e => !IsPropertyElement(e));
            var parents = new List<object>(_parents) { template };
            var scopes = new List<INameScope>(_scopes);
            Assembly assembly = _assembly;
            string path = _path;
            object root = _root;
            template.LoadTemplate = () =>
            {
                var scope = new NameScope();
                var loader = new XamlLoader(assembly, path, root, new List<object>(parents), new List<INameScope>(scopes));
                loader._scopes.Insert(0, scope);
                object created = loader.CreateObject(content);
                if (created is BindableObject bindable)
                {
                    NameScope.SetNameScope(bindable, scope);
                }
                loader.RunDeferred();
                return created;
            };
            RegisterName(element, template);
            return template;
        }

        private void RegisterName(XElement element, object instance)
        {
            string name = XAttribute(element, "Name");
            if (name == null)
            {
                return;
            }
            try
            {
                _scopes[0].RegisterName(name, instance);
            }
            catch (ArgumentException e)
            {
                throw new XamlParseException(e.Message, element);
            }
            if (instance is Element named && named.StyleId == null)
            {
                named.StyleId = name;
            }
        }

        /// <summary>The value of an element: the object it makes, or, for a markup extension element, what that provides.</summary>
        private object CreateValue(XElement element, object target, object targetProperty)
        {
            object value = CreateObject(element);
            if (value is IMarkupExtension extension)
            {
                return extension.ProvideValue(ServiceProvider(target ?? value, targetProperty, element));
            }
            return value;
        }

        private void Populate(object instance, XElement element, ICollection<string> consumed = null)
        {
            _parents.Add(instance);
            try
            {
                RegisterName(element, instance);
                List<XElement> children = element.Elements().Where(e => !(IsX(e.Name.Namespace) && e.Name.LocalName == "Arguments")).ToList();

                // resources first: the element's own attributes may use them
                foreach (XElement resources in children.Where(c => IsPropertyElement(c) && c.Name.LocalName.EndsWith(".Resources", StringComparison.Ordinal)).ToList())
                {
                    ApplyPropertyElement(instance, resources);
                    children.Remove(resources);
                }

                foreach (XAttribute attribute in element.Attributes())
                {
                    if (consumed != null && consumed.Contains(attribute.Name.LocalName))
                    {
                        continue;
                    }
                    try
                    {
                        ApplyAttribute(instance, element, attribute);
                    }
                    catch (UnresolvedReferenceException)
                    {
                        var parents = new List<object>(_parents);
                        _deferred.Add(() =>
                        {
                            var saved = new List<object>(_parents);
                            _parents.Clear();
                            _parents.AddRange(parents);
                            try
                            {
                                ApplyAttribute(instance, element, attribute);
                            }
                            finally
                            {
                                _parents.Clear();
                                _parents.AddRange(saved);
                            }
                        });
                    }
                }

                var content = new List<XElement>();
                foreach (XElement child in children)
                {
                    if (IsPropertyElement(child))
                    {
                        ApplyPropertyElement(instance, child);
                    }
                    else
                    {
                        content.Add(child);
                    }
                }
                string text = DirectText(element);
                if (content.Count > 0 || text.Length > 0)
                {
                    ApplyContent(instance, element, content, text);
                }

                if (instance is Setter setter && setter.Value is string value && setter.Property != null)
                {
                    setter.Value = ConvertString(value, setter.Property.ReturnType, StyleTargetMember(setter.Property), element, element);
                }
            }
            finally
            {
                _parents.RemoveAt(_parents.Count - 1);
            }
        }

        private MemberInfo StyleTargetMember(BindableProperty property)
        {
            Style style = _parents.OfType<Style>().LastOrDefault();
            return style == null ? null : FindClrProperty(style.TargetType, property.PropertyName);
        }

        private void ApplyContent(object instance, XElement element, List<XElement> content, string text)
        {
            if (instance is ResourceDictionary dictionary)
            {
                foreach (XElement child in content)
                {
                    AddToCollection(dictionary, CreateValue(child, dictionary, null), child);
                }
                return;
            }
            string property = ContentPropertyName(instance.GetType());
            if (property != null)
            {
                if (content.Count > 0)
                {
                    ApplyPropertyValues(instance, property, content, element);
                }
                else
                {
                    SetMember(instance, property, text, element, element);
                }
                return;
            }
            if (instance is IList list && content.Count > 0)
            {
                foreach (XElement child in content)
                {
                    list.Add(CreateValue(child, instance, null));
                }
                return;
            }
            throw new XamlParseException($"Can not set the content of {element.Name.LocalName} as it doesn't have a ContentPropertyAttribute", element);
        }

        // ---------------------------------------------------------------- attributes and properties

        private void ApplyAttribute(object instance, XElement element, XAttribute attribute)
        {
            XName name = attribute.Name;
            if (attribute.IsNamespaceDeclaration || IsX(name.Namespace) || s_designNamespaces.Contains(name.NamespaceName))
            {
                return;
            }
            string local = name.LocalName;
            IXmlLineInfo lineInfo = attribute;
            if (instance is ResourceDictionary dictionary && local == "Source" && name.Namespace == XNamespace.None)
            {
                string path = ResolveSourcePath(attribute.Value);
                dictionary.SetAndLoadSource(new Uri(attribute.Value, UriKind.RelativeOrAbsolute), path, _assembly, lineInfo);
                return;
            }
            int dot = local.IndexOf('.');
            if (dot > 0)
            {
                XNamespace ns = name.Namespace == XNamespace.None ? element.GetDefaultNamespace() : name.Namespace;
                Type owner = ResolveType(ns, local.Substring(0, dot), null, false, lineInfo);
                string property = local.Substring(dot + 1);
                if (owner.IsInstanceOfType(instance) && (FindClrProperty(instance.GetType(), property) != null || FindBindableProperty(instance.GetType(), property) == null))
                {
                    SetMember(instance, property, ParseValue(attribute.Value, instance, MemberTarget(instance, property), element, lineInfo), element, lineInfo);
                }
                else
                {
                    BindableProperty attached = FindBindableProperty(owner, property)
                        ?? throw new XamlParseException($"Cannot assign property \"{local}\": no attached property {property} on {owner.FullName}", lineInfo);
                    SetBindable(instance, attached, null, ParseValue(attribute.Value, instance, attached, element, lineInfo), element, lineInfo);
                }
                return;
            }
            if (name.Namespace != XNamespace.None)
            {
                throw new XamlParseException($"Cannot assign property \"{name}\"", lineInfo);
            }
            string raw = attribute.Value;
            EventInfo eventInfo = instance.GetType().GetEvent(local, BindingFlags.Public | BindingFlags.Instance);
            if (eventInfo != null && !raw.StartsWith("{", StringComparison.Ordinal))
            {
                WireEvent(instance, eventInfo, raw, lineInfo);
                return;
            }
            SetMember(instance, local, ParseValue(raw, instance, MemberTarget(instance, local), element, lineInfo), element, lineInfo);
        }

        private static object MemberTarget(object instance, string property)
        {
            return (instance is BindableObject ? FindBindableProperty(instance.GetType(), property) : null) ?? (object)FindClrProperty(instance.GetType(), property);
        }

        private void WireEvent(object instance, EventInfo eventInfo, string handlerName, IXmlLineInfo lineInfo)
        {
            MethodInfo method = null;
            for (Type t = _root?.GetType(); t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == handlerName && m.GetParameters().Length == 2);
            }
            if (method == null)
            {
                throw new XamlParseException($"No method {handlerName} found on type {_root?.GetType()} for the event {eventInfo.Name}", lineInfo);
            }
            eventInfo.AddEventHandler(instance, Delegate.CreateDelegate(eventInfo.EventHandlerType, _root, method));
        }

        /// <summary>An attribute value: "{}" escapes a literal, "{...}" is a markup extension, anything else a string.</summary>
        private object ParseValue(string raw, object target, object targetProperty, XElement scope, IXmlLineInfo lineInfo)
        {
            if (raw.StartsWith("{}", StringComparison.Ordinal))
            {
                return raw.Substring(2);
            }
            if (raw.StartsWith("{", StringComparison.Ordinal) && raw.TrimEnd().EndsWith("}", StringComparison.Ordinal))
            {
                int position = 0;
                MarkupNode node = MarkupNode.Parse(raw, ref position, lineInfo);
                return ProvideMarkup(node, target, targetProperty, scope, lineInfo);
            }
            return raw;
        }

        private object ProvideMarkup(MarkupNode node, object target, object targetProperty, XElement scope, IXmlLineInfo lineInfo)
        {
            string prefix = "";
            string name = node.Name;
            int colon = name.IndexOf(':');
            if (colon >= 0)
            {
                prefix = name.Substring(0, colon);
                name = name.Substring(colon + 1);
            }
            XNamespace ns = prefix.Length == 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(prefix);
            if (ns == null)
            {
                throw new XamlParseException($"Undeclared xmlns prefix '{prefix}'", lineInfo);
            }
            Type type = ResolveType(ns, name, null, true, lineInfo);
            object extension = Activator.CreateInstance(type);
            foreach (KeyValuePair<string, object> argument in node.Arguments)
            {
                string key = argument.Key ?? ContentPropertyName(type)
                    ?? throw new XamlParseException($"{type.Name} has no content property for the value {argument.Value}", lineInfo);
                PropertyInfo property = FindClrProperty(type, key)
                    ?? throw new XamlParseException($"Cannot assign property \"{key}\" of {type.Name}: Property does not exist", lineInfo);
                object value = argument.Value is MarkupNode nested
                    ? ProvideMarkup(nested, extension, property, scope, lineInfo)
                    : argument.Value;
                if (value is string text && property.PropertyType != typeof(string) && property.PropertyType != typeof(object))
                {
                    value = ConvertString(text, property.PropertyType, property, scope, lineInfo);
                }
                else if (!ValueConverter.TryConvert(ref value, property.PropertyType, true))
                {
                    throw new XamlParseException($"Cannot assign {value} to {type.Name}.{key}", lineInfo);
                }
                property.SetValue(extension, value);
            }
            if (!(extension is IMarkupExtension markup))
            {
                throw new XamlParseException($"{type.FullName} is not a markup extension", lineInfo);
            }
            try
            {
                return markup.ProvideValue(ServiceProvider(target, targetProperty, scope, lineInfo));
            }
            catch (XamlParseException)
            {
                throw;
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                throw new XamlParseException($"{{{node.Name}}}: {e.Message}", lineInfo, e);
            }
        }

        private IServiceProvider ServiceProvider(object target, object targetProperty, XElement scope, IXmlLineInfo lineInfo = null)
        {
            var objects = new List<object> { target };
            for (int i = _parents.Count - 1; i >= 0; i--)
            {
                if (!ReferenceEquals(_parents[i], target))
                {
                    objects.Add(_parents[i]);
                }
            }
            var valueTarget = new SimpleValueTargetProvider(objects.ToArray(), targetProperty, _scopes);
            var provider = new XamlServiceProvider();
            provider.Add(typeof(IProvideValueTarget), valueTarget);
            provider.Add(typeof(IProvideParentValues), valueTarget);
            provider.Add(typeof(IReferenceProvider), valueTarget);
            provider.Add(typeof(IRootObjectProvider), new RootObjectProvider(_root));
            provider.Add(typeof(IXamlTypeResolver), new TypeResolver(this, scope));
            provider.Add(typeof(IXmlLineInfoProvider), new LineInfoProvider(lineInfo ?? scope));
            return provider;
        }

        /// <summary>Sets a property (bindable or CLR) of an object from a string, a provided value, a binding or a dynamic resource.</summary>
        private void SetMember(object instance, string name, object value, XElement scope, IXmlLineInfo lineInfo)
        {
            Type type = instance.GetType();
            BindableProperty bindable = instance is BindableObject ? FindBindableProperty(type, name) : null;
            PropertyInfo property = FindClrProperty(type, name);
            if (bindable != null)
            {
                SetBindable(instance, bindable, property, value, scope, lineInfo);
                return;
            }
            if (property == null)
            {
                EventInfo eventInfo = type.GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
                if (eventInfo != null && value is string handler)
                {
                    WireEvent(instance, eventInfo, handler, lineInfo);
                    return;
                }
                throw new XamlParseException($"Cannot assign property \"{name}\": Property does not exist on {type.FullName}", lineInfo);
            }
            if (value is BindingBase && !property.PropertyType.IsAssignableFrom(typeof(Binding)))
            {
                throw new XamlParseException($"Cannot assign a binding to \"{name}\" of {type.FullName}: it is not a bindable property", lineInfo);
            }
            if (value is DynamicResource && !property.PropertyType.IsInstanceOfType(value))
            {
                throw new XamlParseException($"Cannot assign a dynamic resource to \"{name}\" of {type.FullName}: it is not a bindable property", lineInfo);
            }
            value = ConvertValue(value, property.PropertyType, property, scope, lineInfo, name);
            if (property.SetMethod == null || !property.SetMethod.IsPublic)
            {
                object existing = property.GetValue(instance);
                if (existing is IList list && value is IEnumerable items && !(value is string))
                {
                    foreach (object item in items)
                    {
                        list.Add(item);
                    }
                    return;
                }
                throw new XamlParseException($"Cannot assign property \"{name}\" of {type.FullName}: it has no setter", lineInfo);
            }
            property.SetValue(instance, value);
        }

        private void SetBindable(object instance, BindableProperty property, PropertyInfo clr, object value, XElement scope, IXmlLineInfo lineInfo)
        {
            if (!(instance is BindableObject bindable))
            {
                throw new XamlParseException($"Cannot set {property.PropertyName} on {instance.GetType().FullName}: not a BindableObject", lineInfo);
            }
            if (value is BindingBase binding)
            {
                bindable.SetBinding(property, binding);
                return;
            }
            if (value is DynamicResource dynamic)
            {
                bindable.SetDynamicResourceCore(property, dynamic.Key, BindableObject.LayerLocal);
                return;
            }
            value = ConvertValue(value, property.ReturnType, clr, scope, lineInfo, property.PropertyName);
            try
            {
                if (property.IsReadOnly)
                {
                    if (clr?.SetMethod == null || !clr.SetMethod.IsPublic)
                    {
                        throw new XamlParseException($"Cannot assign read-only property \"{property.PropertyName}\"", lineInfo);
                    }
                    clr.SetValue(instance, value);
                }
                else
                {
                    bindable.SetValue(property, value);
                }
            }
            catch (TargetInvocationException e)
            {
                throw new XamlParseException($"Setting {property.PropertyName} failed: {e.InnerException?.Message}", lineInfo, e.InnerException);
            }
            catch (ArgumentException e)
            {
                throw new XamlParseException($"Setting {property.PropertyName} failed: {e.Message}", lineInfo, e);
            }
        }

        private object ConvertValue(object value, Type type, MemberInfo member, XElement scope, IXmlLineInfo lineInfo, string name)
        {
            if (value is string text && type != typeof(string) && type != typeof(object))
            {
                return ConvertString(text, type, member, scope, lineInfo);
            }
            if (!ValueConverter.TryConvert(ref value, type, true))
            {
                throw new XamlParseException($"Cannot assign property \"{name}\": type mismatch between \"{value?.GetType()}\" and \"{type}\"", lineInfo);
            }
            return value;
        }

        private object ConvertString(string text, Type type, MemberInfo member, XElement scope, IXmlLineInfo lineInfo)
        {
            try
            {
                if (type == typeof(Type))
                {
                    return ResolveTypeName(text, scope, lineInfo);
                }
                if (type == typeof(BindableProperty))
                {
                    return ResolveBindableProperty(text, scope, lineInfo);
                }
                return TypeConversion.ConvertFromString(text, type, member);
            }
            catch (XamlParseException)
            {
                throw;
            }
            catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is ArgumentException || e is OverflowException || e is TargetInvocationException)
            {
                throw new XamlParseException($"Cannot convert \"{text}\" into {type}", lineInfo, e);
            }
        }

        /// <summary>"Text" names a property of the enclosing Style's TargetType; "Grid.Row" an attached property.</summary>
        private BindableProperty ResolveBindableProperty(string text, XElement scope, IXmlLineInfo lineInfo)
        {
            text = text.Trim();
            int dot = text.LastIndexOf('.');
            Type owner;
            string name;
            if (dot > 0)
            {
                owner = ResolveTypeName(text.Substring(0, dot), scope, lineInfo);
                name = text.Substring(dot + 1);
            }
            else
            {
                owner = _parents.OfType<Style>().LastOrDefault()?.TargetType
                    ?? throw new XamlParseException($"Can not find the owner of the property {text}", lineInfo);
                name = text;
            }
            return FindBindableProperty(owner, name) ?? throw new XamlParseException($"No property {name} found on {owner.FullName}", lineInfo);
        }

        // ---------------------------------------------------------------- property elements and collections

        private void ApplyPropertyElement(object instance, XElement element)
        {
            string local = element.Name.LocalName;
            int dot = local.IndexOf('.');
            Type owner = ResolveType(element.Name.Namespace, local.Substring(0, dot), null, false, element);
            string name = local.Substring(dot + 1);
            List<XElement> children = element.Elements().ToList();
            if (!owner.IsInstanceOfType(instance))
            {
                BindableProperty attached = FindBindableProperty(owner, name)
                    ?? throw new XamlParseException($"Cannot assign property \"{local}\": no attached property {name} on {owner.FullName}", element);
                object value = children.Count == 1 ? CreateValue(children[0], instance, attached) : DirectText(element);
                SetBindable(instance, attached, null, value, element, element);
                return;
            }
            if (children.Count == 0)
            {
                string text = DirectText(element);
                if (text.Length > 0)
                {
                    SetMember(instance, name, text, element, element);
                }
                return;
            }
            ApplyPropertyValues(instance, name, children, element);
        }

        /// <summary>Child elements for one property: one value is set (or added when the property is a collection), several are added.</summary>
        private void ApplyPropertyValues(object instance, string name, List<XElement> children, XElement scope)
        {
            Type type = instance.GetType();
            BindableProperty bindable = instance is BindableObject ? FindBindableProperty(type, name) : null;
            PropertyInfo property = FindClrProperty(type, name);
            Type propertyType = bindable?.ReturnType ?? property?.PropertyType
                ?? throw new XamlParseException($"Cannot assign property \"{name}\": Property does not exist on {type.FullName}", scope);
            object target = (object)bindable ?? property;
            bool isCollection = propertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(propertyType);

            if (children.Count == 1)
            {
                object value = CreateValue(children[0], instance, target);
                bool add = isCollection && value != null && !propertyType.IsInstanceOfType(value) && !(value is BindingBase) && !(value is DynamicResource)
                    && !(value is string);
                if (!add)
                {
                    SetMember(instance, name, value, scope, children[0]);
                    return;
                }
                AddToCollection(GetCollection(instance, name, bindable, property, scope), value, children[0]);
                return;
            }
            if (!isCollection)
            {
                throw new XamlParseException($"Property {name} of {type.FullName} can only be set once", scope);
            }
            object collection = GetCollection(instance, name, bindable, property, scope);
            foreach (XElement child in children)
            {
                AddToCollection(collection, CreateValue(child, collection, null), child);
            }
        }

        private static object GetCollection(object instance, string name, BindableProperty bindable, PropertyInfo property, XElement scope)
        {
            object collection = bindable != null ? ((BindableObject)instance).GetValue(bindable) : property?.GetValue(instance);
            if (collection != null)
            {
                return collection;
            }
            Type type = bindable?.ReturnType ?? property.PropertyType;
            if (type.IsInterface || type.IsAbstract)
            {
                type = type.IsGenericType ? typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]) : typeof(List<object>);
            }
            collection = Activator.CreateInstance(type);
            if (bindable != null)
            {
                ((BindableObject)instance).SetValue(bindable, collection);
            }
            else if (property.SetMethod != null)
            {
                property.SetValue(instance, collection);
            }
            else
            {
                throw new XamlParseException($"Property {name} is null and has no setter", scope);
            }
            return collection;
        }

        private static void AddToCollection(object collection, object value, XElement element)
        {
            if (collection is ResourceDictionary dictionary)
            {
                string key = XAttribute(element, "Key");
                if (key != null)
                {
                    try
                    {
                        dictionary.Add(key, value);
                    }
                    catch (ArgumentException e)
                    {
                        throw new XamlParseException(e.Message, element);
                    }
                }
                else if (value is Style style)
                {
                    dictionary.Add(style);
                }
                else if (value is ResourceDictionary merged)
                {
                    dictionary.MergedDictionaries.Add(merged);
                }
                else
                {
                    throw new XamlParseException("resources in ResourceDictionary require a x:Key attribute", element);
                }
                return;
            }
            if (collection is IList list)
            {
                try
                {
                    list.Add(value);
                }
                catch (ArgumentException e)
                {
                    throw new XamlParseException($"Cannot add {value?.GetType().Name} to {collection.GetType().Name}: {e.Message}", element, e);
                }
                return;
            }
            MethodInfo add = collection.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            if (add == null)
            {
                throw new XamlParseException($"Cannot add {value?.GetType().Name} to {collection.GetType().Name}", element);
            }
            add.Invoke(collection, new[] { value });
        }

        // ---------------------------------------------------------------- services

        private sealed class RootObjectProvider : IRootObjectProvider
        {
            public RootObjectProvider(object root)
            {
                RootObject = root;
            }

            public object RootObject { get; }
        }

        private sealed class LineInfoProvider : IXmlLineInfoProvider
        {
            public LineInfoProvider(IXmlLineInfo lineInfo)
            {
                XmlLineInfo = lineInfo;
            }

            public IXmlLineInfo XmlLineInfo { get; }
        }

        private sealed class TypeResolver : IXamlTypeResolver
        {
            private readonly XamlLoader _loader;
            private readonly XElement _scope;

            public TypeResolver(XamlLoader loader, XElement scope)
            {
                _loader = loader;
                _scope = scope;
            }

            public Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null)
            {
                return _loader.ResolveTypeName(qualifiedTypeName, _scope, _scope);
            }

            public bool TryResolve(string qualifiedTypeName, out Type type)
            {
                try
                {
                    type = Resolve(qualifiedTypeName);
                    return true;
                }
                catch (XamlParseException)
                {
                    type = null;
                    return false;
                }
            }
        }

        /// <summary>A parsed markup extension: {Name positional, Key=Value, Key={Nested}, Key='quoted, text'}.</summary>
        private sealed class MarkupNode
        {
            public string Name { get; private set; }

            public List<KeyValuePair<string, object>> Arguments { get; } = new List<KeyValuePair<string, object>>();

            public static MarkupNode Parse(string text, ref int position, IXmlLineInfo lineInfo)
            {
                SkipSpaces(text, ref position);
                if (position >= text.Length || text[position] != '{')
                {
                    throw new XamlParseException($"Markup extension expected in \"{text}\"", lineInfo);
                }
                position++;
                SkipSpaces(text, ref position);
                int start = position;
                while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '}' && text[position] != ',')
                {
                    position++;
                }
                var node = new MarkupNode { Name = text.Substring(start, position - start) };
                while (true)
                {
                    SkipSpaces(text, ref position);
                    if (position >= text.Length)
                    {
                        throw new XamlParseException($"Missing '}}' in \"{text}\"", lineInfo);
                    }
                    if (text[position] == '}')
                    {
                        position++;
                        return node;
                    }
                    if (text[position] == ',')
                    {
                        position++;
                        continue;
                    }
                    if (text[position] == '{')
                    {
                        node.Arguments.Add(new KeyValuePair<string, object>(null, Parse(text, ref position, lineInfo)));
                        continue;
                    }
                    string token = ReadValue(text, ref position, true);
                    SkipSpaces(text, ref position);
                    if (position < text.Length && text[position] == '=')
                    {
                        position++;
                        SkipSpaces(text, ref position);
                        object value = position < text.Length && text[position] == '{'
                            ? Parse(text, ref position, lineInfo)
                            : (object)ReadValue(text, ref position, false);
                        node.Arguments.Add(new KeyValuePair<string, object>(token.Trim(), value));
                    }
                    else
                    {
                        node.Arguments.Add(new KeyValuePair<string, object>(null, token));
                    }
                }
            }

            private static string ReadValue(string text, ref int position, bool stopAtEquals)
            {
                if (position < text.Length && (text[position] == '\'' || text[position] == '"'))
                {
                    char quote = text[position++];
                    var quoted = new StringBuilder();
                    while (position < text.Length && text[position] != quote)
                    {
                        if (text[position] == '\\' && position + 1 < text.Length)
                        {
                            position++;
                        }
                        quoted.Append(text[position++]);
                    }
                    position++;
                    return quoted.ToString();
                }
                var value = new StringBuilder();
                while (position < text.Length && text[position] != ',' && text[position] != '}' && !(stopAtEquals && text[position] == '='))
                {
                    if (text[position] == '\\' && position + 1 < text.Length)
                    {
                        position++;
                    }
                    value.Append(text[position++]);
                }
                return value.ToString().Trim();
            }

            private static void SkipSpaces(string text, ref int position)
            {
                while (position < text.Length && char.IsWhiteSpace(text[position]))
                {
                    position++;
                }
            }
        }
    }
}
