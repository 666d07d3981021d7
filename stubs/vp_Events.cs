// Small working replacement of the UFPS-style global and target events (not the library's code):
// named multicast delegates. Send with no listener does nothing; Unregister with an equal delegate
// removes it.
using System;
using System.Collections.Generic;

public delegate void vp_GlobalCallback();
public delegate void vp_GlobalCallback<T>(T arg);
public delegate R vp_GlobalCallbackReturn<R>();

static class vp_EventTable
{
    internal static void Add<K>(Dictionary<K, Delegate> table, K key, Delegate callback)
    {
        table.TryGetValue(key, out Delegate old);
        table[key] = Delegate.Combine(old, callback);
    }

    internal static void Remove<K>(Dictionary<K, Delegate> table, K key, Delegate callback)
    {
        if (table.TryGetValue(key, out Delegate old))
        {
            table[key] = Delegate.Remove(old, callback);
        }
    }

    internal static D Get<K, D>(Dictionary<K, Delegate> table, K key) where D : Delegate
    {
        table.TryGetValue(key, out Delegate callback);
        return callback as D;
    }
}

public static class vp_GlobalEvent
{
    static readonly Dictionary<string, Delegate> s_table = new Dictionary<string, Delegate>();

    public static void Register(string name, vp_GlobalCallback callback) { vp_EventTable.Add(s_table, name, callback); }
    public static void Unregister(string name, vp_GlobalCallback callback) { vp_EventTable.Remove(s_table, name, callback); }
    public static void Send(string name) { vp_EventTable.Get<string, vp_GlobalCallback>(s_table, name)?.Invoke(); }
}

public static class vp_GlobalEvent<T>
{
    static readonly Dictionary<string, Delegate> s_table = new Dictionary<string, Delegate>();

    public static void Register(string name, vp_GlobalCallback<T> callback) { vp_EventTable.Add(s_table, name, callback); }
    public static void Unregister(string name, vp_GlobalCallback<T> callback) { vp_EventTable.Remove(s_table, name, callback); }
    public static void Send(string name, T arg) { vp_EventTable.Get<string, vp_GlobalCallback<T>>(s_table, name)?.Invoke(arg); }
}

/// <summary>Send answers the handler's value, the default when none listens.</summary>
public static class vp_GlobalEventReturn<R>
{
    static readonly Dictionary<string, Delegate> s_table = new Dictionary<string, Delegate>();

    public static void Register(string name, vp_GlobalCallbackReturn<R> callback) { vp_EventTable.Add(s_table, name, callback); }
    public static void Unregister(string name, vp_GlobalCallbackReturn<R> callback) { vp_EventTable.Remove(s_table, name, callback); }

    public static R Send(string name)
    {
        vp_GlobalCallbackReturn<R> callback = vp_EventTable.Get<string, vp_GlobalCallbackReturn<R>>(s_table, name);
        return callback == null ? default(R) : callback();
    }
}

/// <summary>Events sent to one target object's listeners.</summary>
public static class vp_TargetEvent
{
    static readonly Dictionary<(object, string), Delegate> s_table = new Dictionary<(object, string), Delegate>();

    public static void Register(object target, string name, Action callback) { vp_EventTable.Add(s_table, (target, name), callback); }
    public static void Unregister(object target, string name, Action callback) { vp_EventTable.Remove(s_table, (target, name), callback); }
    public static void Send(object target, string name) { vp_EventTable.Get<(object, string), Action>(s_table, (target, name))?.Invoke(); }
}

public static class vp_TargetEvent<T>
{
    static readonly Dictionary<(object, string), Delegate> s_table = new Dictionary<(object, string), Delegate>();

    public static void Register(object target, string name, Action<T> callback) { vp_EventTable.Add(s_table, (target, name), callback); }
    public static void Unregister(object target, string name, Action<T> callback) { vp_EventTable.Remove(s_table, (target, name), callback); }
    public static void Send(object target, string name, T arg) { vp_EventTable.Get<(object, string), Action<T>>(s_table, (target, name))?.Invoke(arg); }
}
