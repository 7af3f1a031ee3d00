// Stand-in helper for the Google Play Games plugin: like the real service, it answers sign-in on a later frame,
// from a hidden DontDestroyOnLoad object "[GooglePlayGames]" that it (re)creates when missing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    internal class PlayGamesCallbacks : MonoBehaviour
    {
        static PlayGamesCallbacks runner;
        readonly List<Action> pending = new List<Action>();

        public static void Post(Action action)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[GooglePlayGames]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<PlayGamesCallbacks>();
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
