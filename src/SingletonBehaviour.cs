/*
 * Generic base that holds one static instance per T. A subclass registers itself by calling
 * SetInstance.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : Object {
    protected static T instance;

    public static bool Exists {
        get {
            // Uses Unity's Object-to-bool conversion, which is false for null and for destroyed
            // objects.
            return instance;
        }
    }


    public static T I {
        get {
            return instance;
        }
    }

    protected virtual void SetInstance() {
        instance = this as T;
    }
}
