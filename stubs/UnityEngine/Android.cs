// Stand-in for the phone's ad SDK (com.cocoa.ad.game.GGame) and Unity's Android bridge (AndroidJavaObject/Class, UnityPlayer.currentActivity).
using Newtonsoft.Json;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string AdSdk = "com.cocoa.ad.game.GGame";
        const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        const string Activity = "com.unity3d.player.UnityPlayerActivity";

        protected readonly string className;

        /// <summary>
        /// The args are dropped here, while Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Answer(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object answer = Answer(methodName, args);
            return answer is T ? (T)answer : default(T);
        }

        public override string ToString()
        {
            return className;
        }

        // The Java side: the ad SDK instance, the phone's activity, anything else logs and answers nothing.
        object Answer(string method, object[] args)
        {
            if (className == AdSdk)
            {
                Debug.Log("[ad] " + method + " " + string.Join(" ", args ?? new object[0]));
                string site = args != null && args.Length > 0 ? args[0] as string : null;
                long time = args != null && args.Length > 1 && args[1] is long ? (long)args[1] : 0L;
                string payload = JsonConvert.SerializeObject(new { adSite = site, adReqTime = time });
                if (method == "adAvailable")
                {
                    bool available = Application.internetReachability != NetworkReachability.NotReachable;
                    if (available) Player.Later(() => SendToUnity("onAdAvailable", payload));
                    return available;
                }
                if (method == "displayAd")
                {
                    Player.Later(() =>
                    {
                        SendToUnity("onAdImpressed", payload);
                        SendToUnity("onAdPlayCompleted", payload);
                        SendToUnity("onAdClosed", payload);
                    });
                }
                return null;
            }
            if (className == Activity)
            {
                if (method == "getPackageName") return Application.identifier;
                Debug.Log("[phone] " + method);
                return null;
            }
            Debug.Log("[java] " + className + "." + method + " (no stand-in)");
            return null;
        }

        // As UnitySendMessage does: to the GameObject named GSdk, nothing when it is missing.
        static void SendToUnity(string method, string payload)
        {
            GameObject go = GameObject.Find("GSdk");
            if (go != null) go.SendMessage(method, payload);
        }

        internal object AnswerStatic(string name)
        {
            if (className == AdSdk && name == "getInstance") return new AndroidJavaObject(AdSdk);
            if (className == UnityPlayer && name == "currentActivity") return new AndroidJavaObject(Activity);
            Debug.Log("[java] " + className + "." + name + " (no stand-in)");
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>
        /// The args are ignored, unlike Unity, which passes them to the Java static method.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            object answer = AnswerStatic(methodName);
            return answer is T ? (T)answer : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            object answer = AnswerStatic(fieldName);
            return answer is T ? (T)answer : default(T);
        }
    }
}
