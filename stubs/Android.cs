/**
 * Stand-in for the Java side that Unity reaches on Android (AndroidJavaClass, AndroidJavaObject)
 * and for the game's Android activity behind it. The activity's ads, rating, sharing and exit
 * dialog are not rebuilt: each call is printed and recorded by name, in order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

public class AndroidJavaObject {
    /** The one stand-in of the game's activity. */
    public static AndroidJavaObject activity = new AndroidJavaObject();

    public List<string> calls = new List<string>();

    public void Call(string methodName) {
        calls.Add(methodName);
        Console.WriteLine("android " + methodName);
    }

    /** getLandC: this machine's culture; getPackageName: the running program; getSign: nothing is signed here. */
    public T Call<T>(string methodName) {
        Call(methodName);
        switch (methodName) {
            case "getLandC": return (T)(object)CultureInfo.CurrentCulture.Name;
            case "getPackageName": return (T)(object)AppDomain.CurrentDomain.FriendlyName;
            case "getSign": return (T)(object)string.Empty;
        }
        throw new NotSupportedException(methodName);
    }
}

public class AndroidJavaClass : AndroidJavaObject {
    public AndroidJavaClass(string className) {
    }

    /** UnityPlayer's currentActivity. */
    public T GetStatic<T>(string fieldName) {
        // Any field name gives the activity here; Unity looks the field up.
        return (T)(object)activity;
    }
}

}
