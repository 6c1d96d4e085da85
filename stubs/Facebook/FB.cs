// Stands in for the Facebook SDK for Unity (Facebook.Unity): FB.Init, FB.ActivateApp and
// FB.ShareLink. No Facebook is reachable here, so a share always answers cancelled.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The Facebook SDK initializes asynchronously and calls onHideUnity when its own interface
        /// covers or uncovers the game; this stub never calls onHideUnity and runs onInitComplete
        /// at once.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Host.Say("[facebook] init");
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Host.Say("[facebook] activate app");
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Host.Say("[facebook] share " + contentURL + ": cancelled");
            if (callback != null)
            {
                callback(new CancelledShare());
            }
        }

        internal static void ResetStandIn()
        {
            IsInitialized = false;
        }

        private class CancelledShare : IShareResult
        {
            public string Error { get { return null; } }

            public bool Cancelled { get { return true; } }

            public string PostId { get { return null; } }
        }
    }
}
