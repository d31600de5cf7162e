// Stand-in for the Facebook SDK for Unity (Facebook.Unity). Sign-in is not rebuilt: the SDK initializes at once,
// every log-in is refused with no access token and no app request (invite) is sent; the answers come on the next
// frame of the engine loop, as the SDK's dialogs answer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; internal set; }
    }

    public static class FB
    {
        private class RefusedResult : ILoginResult, IAppRequestResult
        {
            public string Error { get; set; }
            public bool Cancelled { get { return false; } }
        }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete)
        {
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = null;
            Answer(callback, "Facebook sign-in is not available");
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void AppRequest(string message, FacebookDelegate<IAppRequestResult> callback)
        {
            Answer(callback, "Facebook app requests are not available");
        }

        private static void Answer<T>(FacebookDelegate<T> callback, string error) where T : IResult
        {
            Action step = null;
            step = () =>
            {
                Host.OnFrame -= step;
                if (callback != null) callback((T)(IResult)new RefusedResult { Error = error });
            };
            Host.OnFrame += step;
        }
    }
}
