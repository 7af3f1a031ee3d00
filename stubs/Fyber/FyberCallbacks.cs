// Stand-in helper for the Fyber ads SDK: like the real service, it answers requests and plays on a later frame,
// from a hidden DontDestroyOnLoad object "[Fyber]" that it (re)creates when missing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
    internal class FyberCallbacks : MonoBehaviour
    {
        static FyberCallbacks runner;
        readonly List<Action> pending = new List<Action>();

        public static void Post(Action action)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[Fyber]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<FyberCallbacks>();
            }
            runner.pending.Add(action);
        }

        void Update()
        {
            Action[] due = pending.ToArray();
            pending.Clear();
            foreach (Action action in due)
                action();
        }
    }
}
