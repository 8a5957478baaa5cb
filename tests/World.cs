using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a fresh launch: no objects, empty PlayerPrefs, a seeded Random, and
/// the game's and the SDK's static state (and the MoPub stand-in's handlers) cleared.
/// </summary>
public abstract class World
{
    protected World()
    {
        EngineHost.Reset();
        UnityEngine.Random.InitState(7);
        var types = typeof(GameManager).Assembly.GetTypes().Concat(new[] { typeof(MoPubManager), typeof(MoPubAndroid), typeof(Dalmevan.Sauce.Internal.DalmevanPremium), typeof(Dalmevan.Sauce.Internal.IAP.DalmevanIAP) });
        foreach (Type type in types.Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    bool list = typeof(IList).IsAssignableFrom(field.FieldType) && !field.FieldType.IsArray;
                    field.SetValue(null, list ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
        Scenes.Register();
    }

    /// <summary>Loads a scene as the engine would: at the end of a frame, which builds its objects.</summary>
    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Frame();
    }

    /// <summary>The SDK started from scene 0, its ads loaded, and scene 1 built and started.</summary>
    protected static void StartGame(string cohort = "")
    {
        PlayerPrefs.SetString("DalmevanSauce_PlayerCohort", cohort);
        Load(0);
        EngineHost.RunSeconds(0.5f);
    }

    /// <summary>Sends a physics message, as the engine does when a collider touches another.</summary>
    protected static void Touch(Component target, string message, GameObject other)
    {
        Collider collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
        target.SendMessage(message, message.Contains("Collision") ? new Collision(collider) : (object)collider);
    }

    protected static void Tap()
    {
        Input.PressMouseButton(0);
        EngineHost.Frame();
    }

    protected static void Press(KeyCode key)
    {
        Input.PressKey(key);
        EngineHost.Frame();
    }

    protected static void SetField(Type type, string name, object value)
    {
        type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }
}
