/*
 * Shorthands for registering types in a Unity container with either a shared lifetime or a
 * per-resolve lifetime. Each returns the container, so calls can be chained.
 */
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace GarlaLio.Extensions
{
    public static class UnityContainerExtensions
    {        
        public static IUnityContainer RegisterSingleton<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            // ContainerControlledLifetimeManager makes the container build one instance on the
            // first resolve and hand that same instance to later resolves.
            return container.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager(), injectionMembers);
        }
        
        public static IUnityContainer RegisterSingleton<TFrom, TTo>(this IUnityContainer container) where TTo : TFrom
        {
            return container.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
        }
        
        public static IUnityContainer RegisterSingleton(this IUnityContainer container, System.Type from, System.Type to)
        {
            // The Type overloads lack the TTo : TFrom constraint, so a mismatched pair is not
            // caught at compile time.
            return container.RegisterType(from, to, new ContainerControlledLifetimeManager());
        }
        
        public static IUnityContainer RegisterTransient<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            // With no lifetime manager Unity applies its default transient lifetime, building a
            // new instance on every resolve.
            return container.RegisterType<TFrom, TTo>(injectionMembers);
        }
        
        public static IUnityContainer RegisterTransient<TType>(this IUnityContainer container, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType<TType>(injectionMembers);
        }
        
        public static IUnityContainer RegisterTransient(this IUnityContainer container, System.Type from, System.Type to, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(from, to, injectionMembers);
        }
        
        public static IUnityContainer RegisterTransient<TFrom, TTo>(this IUnityContainer container) where TTo : TFrom
        {
            return container.RegisterType<TFrom, TTo>();
        }
    }
}
