using System;
using System.Collections.Generic;

/// <summary>
/// Per-type registry of scene services. Components register in Awake so others can fetch them in Start.
/// </summary>
public static class Locator
{
    private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

    /// <summary>
    /// Stores the instance under T. With replace false an instance already stored and still alive is kept.
    /// </summary>
    public static void Add<T>(T instance, bool replace = true) where T : class
    {
        object current;
        if (!replace && services.TryGetValue(typeof(T), out current) && current as UnityEngine.Object)
            return;
        services[typeof(T)] = instance;
    }

    public static T Get<T>() where T : class
    {
        object service;
        return services.TryGetValue(typeof(T), out service) ? service as T : null;
    }
}
