using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: a new process (fresh singletons, an empty scene) and the title
/// scene's start, as the game itself begins.
/// </summary>
public static class Host
{
    public static TitleMain NewPlayer()
    {
        PlayerPrefs.DeleteAll();
        return Restart();
    }

    /// <summary>A new start of the game on the saves there are.</summary>
    public static TitleMain Restart()
    {
        SceneManager.LoadScene("TitleScene");
        foreach (Type t in typeof(TitleMain).Assembly.GetTypes())
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType == t && !f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, null);
                }
            }
        }
        TitleMain.m_isInit = true;
        GameStatistics.ResetData();
        GlobalData.levelNum = 1;
        GlobalData.CurModeType = EN_MODETYPE.E_Normal;
        Time.timeScale = 1;
        TitleMain title = new GameObject("TitleMain").AddComponent<TitleMain>();
        EngineHost.Step(0.02f);
        return title;
    }

    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>What the inspector would set on a serialized field.</summary>
    public static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    public static int Count(string eventName, Action send)
    {
        int count = 0;
        vp_GlobalCallback listener = () => count++;
        vp_GlobalEvent.Register(eventName, listener);
        send();
        vp_GlobalEvent.Unregister(eventName, listener);
        return count;
    }
}
