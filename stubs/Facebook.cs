// Stand-in for the Facebook SDK: Init and Login succeed and call back; API prints the request and calls back.
using System;
using System.Linq;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public enum HttpMethod { GET, POST, DELETE }

public class FBResult
{
    public string Error;
}

public static class FB
{
    public static bool IsLoggedIn { get; private set; }

    /// <summary>
    /// Calls back at once and ignores onHideUnity, while the SDK finishes initialising
    /// asynchronously.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) { onInitComplete(); }

    public static void Login(string scope, FacebookDelegate callback)
    {
        IsLoggedIn = true;
        Console.WriteLine("Facebook: logged in (" + scope + ")");
        callback(new FBResult());
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
    {
        string fields = string.Join(", ", formData.files.Select(f => f.field + "=" + f.fileName + " (" + f.data.Length + " bytes)"));
        Console.WriteLine("Facebook: " + method + " " + query + " " + fields);
        callback(new FBResult());
    }
}
