using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;

namespace Jab
{
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
[GeneratedCode("Jab", null)]
class ServiceProviderAttribute : Attribute
{
  public ServiceProviderAttribute() { }
  public Type[] RootServices { get; set; }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
[GeneratedCode("Jab", null)]
class ServiceProviderModuleAttribute : Attribute
{
  public ServiceProviderModuleAttribute() { }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
[GeneratedCode("Jab", null)]
class ImportAttribute : Attribute
{
  public ImportAttribute(Type moduleType) { ModuleType = moduleType; }
  public Type ModuleType { get; }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
[GeneratedCode("Jab", null)]
class SingletonAttribute : Attribute
{
  public SingletonAttribute(Type serviceType) { ServiceType = serviceType; }

  public SingletonAttribute(Type serviceType, Type implementationType)
{
    ServiceType = serviceType;
    ImplementationType = implementationType;
  }

  public Type ServiceType { get; }
  public string Name { get; set; }
  public Type ImplementationType { get; }
  public string Instance { get; set; }
  public string Factory { get; set; }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
[GeneratedCode("Jab", null)]
class TransientAttribute : Attribute
{
  public TransientAttribute(Type serviceType) { ServiceType = serviceType; }

  public TransientAttribute(Type serviceType, Type implementationType)
{
    ServiceType = serviceType;
    ImplementationType = implementationType;
  }

  public Type ServiceType { get; }
  public string Name { get; set; }
  public Type ImplementationType { get; }
  public string Factory { get; set; }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
[GeneratedCode("Jab", null)]
class ScopedAttribute : Attribute
{
  public ScopedAttribute(Type serviceType) { ServiceType = serviceType; }

  public ScopedAttribute(Type serviceType, Type implementationType)
{
    ServiceType = serviceType;
    ImplementationType = implementationType;
  }

  public Type ServiceType { get; }
  public string Name { get; set; }
  public Type ImplementationType { get; }
  public string Factory { get; set; }
}

[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
[GeneratedCode("Jab", null)]
class FromNamedServicesAttribute : Attribute
{
  public FromNamedServicesAttribute(string name) { Name = name; }
  public string Name { get; set; }
}

[GeneratedCode("Jab", null)]
static class JabHelpers
{
  public static InvalidOperationException CreateServiceNotFoundException<T>(string name = null)
{
    return CreateServiceNotFoundException(typeof(T), name);
  }

  public static InvalidOperationException CreateServiceNotFoundException(Type type, string name = null)
{
    return new InvalidOperationException(name != null ? $"Service with type {type} and name {name} not registered" : $"Service with type {type} not registered");
  }
}
}
