using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Every test starts from an empty engine, no saved prefs and a fixed random seed.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Engine.Clear();
            PlayerPrefs.DeleteAll();
            playerPrefz.once = false;
            Random.InitState(1);
        }

        protected static GameObject Obj(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent)
                go.transform.parent = parent;
            return go;
        }

        protected static T Find<T>(string name) where T : Component
        {
            return GameObject.Find(name).GetComponent<T>();
        }
    }
}
