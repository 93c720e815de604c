// Stand-in for the host platform: NationalInstruments.Composition. CompositionHost is the host's
// own class that composes the plug-in's parts with MEF (System.ComponentModel.Composition).
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;

namespace NationalInstruments.Composition
{
    public interface ICompositionHost
    {
        T GetSharedExportedValue<T>();
    }

    /// <summary>How far a part is from release, given in its part metadata.</summary>
    public enum CodeReadiness
    {
        Release,
    }

    /// <summary>Names an exported part for the host's lists.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class NameAttribute : Attribute
    {
        public NameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Builds a MEF container over the part types of the given assemblies and of the host's own
    /// assembly, and exports itself as ICompositionHost. Where some types of an assembly cannot
    /// load (WPF types on a machine without WPF), the types that do load are taken.
    /// </summary>
    public sealed class CompositionHost : ICompositionHost, IDisposable
    {
        private readonly CompositionContainer _container;

        public CompositionHost(params Assembly[] assemblies)
        {
            var catalog = new AggregateCatalog(assemblies.Append(typeof(CompositionHost).Assembly).Distinct().Select(assembly => new TypeCatalog(LoadableTypes(assembly))));
            _container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
            _container.ComposeExportedValue<ICompositionHost>(this);
        }

        public T GetSharedExportedValue<T>() => _container.GetExportedValue<T>();

        public void Dispose() => _container.Dispose();

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(type => type != null).ToArray();
            }
        }
    }
}
