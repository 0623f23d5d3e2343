// Stand-in for UnityEngine.AndroidJavaObject: off-device there is no Java VM, so it throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new InvalidOperationException("No Java VM: cannot create " + className);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new InvalidOperationException("No Java VM: cannot call " + methodName);
        }
    }
}
