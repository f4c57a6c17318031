// Part of the plain stand-in for the Unity engine (Unity is not rebuilt): the Android Java bridge, with only the
// members the game calls. This is never Android: as Unity's off-device, making the objects works but reaching
// a Java field or method throws (Util.MakeToast / DepartmentController.MakeToast; the latter checks the platform).
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className) { m_ClassName = className; }

        /// <summary>
        /// Always throws, whereas Unity on an Android device calls the Java method.
        /// </summary>
        public void Call(string methodName, params object[] args) { throw NoMethod(methodName, false); }
        public T CallStatic<T>(string methodName, params object[] args) { throw NoMethod(methodName, true); }

        public T GetStatic<T>(string fieldName)
        {
            throw new Exception("Field " + fieldName + " or type signature not found (" + m_ClassName + ": no Java VM, not Android)");
        }

        Exception NoMethod(string methodName, bool isStatic)
        {
            return new Exception("JNI: Unable to find method id for '" + methodName + "'" + (isStatic ? " (static)" : "")
                + " (" + m_ClassName + ": no Java VM, not Android)");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
