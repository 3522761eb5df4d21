// Stand-in for Unity's AndroidJavaObject: the bridge to a Java class on the phone, here handed on
// to the phone-side stand-ins in stubs/Android.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Android.Phone.Call(m_className, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object answer = Android.Phone.Call(m_className, methodName, args);
            return answer is T ? (T)answer : default(T);
        }
    }
}
