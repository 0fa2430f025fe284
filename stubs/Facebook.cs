// Stand-in for the Facebook sign-in and sharing service (Facebook.Unity): a login always succeeds,
// and a share prints what was shared.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }

        public static void LogIn(Action callback)
        {
            IsLoggedIn = true;
            callback();
        }

        public static void LogOut() { IsLoggedIn = false; }

        public static void ShareLink(string title, string description)
        {
            Debug.Log("Facebook share: " + title + " - " + description);
        }
    }
}
