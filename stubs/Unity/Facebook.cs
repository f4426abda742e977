// Stand-in for the Facebook Unity SDK (Facebook.Unity), not the SDK: no Facebook service is
// reached. The signed-in user comes from FB_USER_ID, FB_USER_NAME and FB_USER_EMAIL; with no
// FB_USER_ID the login is cancelled, with no FB_USER_EMAIL the user gives no email. User ids are
// numbers: a picture of any other id fails, as for an account that does not exist. Callbacks
// arrive on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET
    }

    public interface ILoginResult
    {
    }

    public interface IGraphResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        Texture2D Texture { get; }
    }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public Texture2D Texture { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }

        public string UserId { get; private set; }

        internal static void SignIn(string userId)
        {
            CurrentAccessToken = userId == null ? null : new AccessToken { UserId = userId };
        }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        internal static void Reset()
        {
            IsInitialized = false;
            AccessToken.SignIn(null);
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            UnityHost.Later(() =>
            {
                IsInitialized = true;
                onInitComplete();
            });
        }

        public static void ActivateApp()
        {
            Debug.Log("FB app activated");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            UnityHost.Later(() =>
            {
                string id = Environment.GetEnvironmentVariable("FB_USER_ID");
                AccessToken.SignIn(string.IsNullOrEmpty(id) ? null : id);
                callback(new Result());
            });
        }

        /// <summary>
        /// Answers "/me?fields=..." with the signed-in user's fields and "id/picture?..." with a
        /// blank 128x128 picture, or an error when the id is not a number.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            UnityHost.Later(() =>
            {
                Result result = new Result();
                string path = query.Split('?')[0];
                if (!IsLoggedIn)
                {
                    result.Error = "not logged in";
                }
                else if (path == "/me")
                {
                    result.ResultDictionary = new Dictionary<string, object>
                    {
                        { "id", AccessToken.CurrentAccessToken.UserId },
                        { "name", Environment.GetEnvironmentVariable("FB_USER_NAME") ?? string.Empty }
                    };
                    string email = Environment.GetEnvironmentVariable("FB_USER_EMAIL");
                    if (!string.IsNullOrEmpty(email))
                        result.ResultDictionary.Add("email", email);
                }
                else if (path.EndsWith("/picture"))
                {
                    string id = path.Substring(0, path.Length - 8);
                    if (id.All(char.IsDigit))
                    {
                        result.Texture = new Texture2D(128, 128);
                        result.Texture.name = "picture of " + id;
                    }
                    else
                    {
                        result.Error = "(#803) no user with the id " + id;
                    }
                }
                else
                {
                    result.Error = "unsupported query " + query;
                }
                callback(result);
            });
        }
    }
}
