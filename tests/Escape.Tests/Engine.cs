using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Escape.Tests
{
    // Each test starts from a fresh engine; the game's own static flags start anew too.
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            // Engine state and the game's statics are shared by the whole process, which is why
            // test parallelization is turned off for the assembly.
            EngineHost.Reset();
            AdController.chartBoostReady = false;
            AdController.adMobInterstitialsReady = false;
            AdController.adTimedActive = false;
            CameraMoveButton.Coding = false;
        }

        /// <summary>
        /// Reset again on dispose, so leftovers never reach the next test class either.
        /// </summary>
        public void Dispose() { EngineHost.Reset(); }

        // A GameObject with these components, awoken as a scene's object is, after its fields are set.
        protected static GameObject Make(string name, Transform parent = null, Action<GameObject> setup = null, params Type[] components)
        {
            GameObject go = null;
            EngineHost.Build(() =>
            {
                go = new GameObject(name);
                if (parent != null) go.transform.SetParent(parent);
                foreach (Type t in components) go.AddComponent(t);
                // Setup runs after every component is added, so it can fetch any of them.
                if (setup != null) setup(go);
            });
            return go;
        }

        protected static bool Logged(string text) { return EngineHost.Log.Exists(l => l.Contains(text)); }
    }
}
