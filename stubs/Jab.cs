// Stand-in for the Jab source generator, not served here: GetService reads the provider's attributes by reflection.
using System.Reflection;

namespace Google.Play.Games.PackageManager.Exe;

public partial class PackageManagerExeServiceProvider
{
    private readonly Dictionary<Type, object> _singletons = new();

    public T GetService<T>() => (T)GetService(typeof(T));

    private object GetService(Type type)
    {
        if (_singletons.TryGetValue(type, out var service))
        {
            return service;
        }
        var (implementation, instance, factory, singleton) = GetType().GetCustomAttributes().Select(attribute => attribute switch
        {
            Jab.SingletonAttribute s when s.ServiceType == type => (s.ImplementationType ?? type, s.Instance, s.Factory, true),
            Jab.TransientAttribute t when t.ServiceType == type => (t.ImplementationType ?? type, null, t.Factory, false),
            _ => default,
        }).FirstOrDefault(found => found.Item1 != null);
        // Jab resolves registrations in code it generates at compile time and reports a missing
        // dependency as a build error; this stub only finds out here, at run time.
        if (implementation == null)
        {
            throw Jab.JabHelpers.CreateServiceNotFoundException(type);
        }
        MethodBase? method = factory != null
            ? GetType().GetMethod(factory, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
            : implementation.GetConstructors().MaxBy(constructor => constructor.GetParameters().Length);
        var arguments = method?.GetParameters().Select(parameter => GetService(parameter.ParameterType)).ToArray();
        service = instance != null ? GetType().GetProperty(instance)!.GetValue(this)!
            : method is ConstructorInfo constructor ? constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null)
            : method!.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null)!;
        if (singleton)
        {
            _singletons[type] = service;
        }
        return service;
    }
}
