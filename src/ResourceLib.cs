/*
 * Static helpers that create a GameObject carrying one component, and that destroy or dispose a
 * target only when it is non-null.
 */
using UnityEngine;

public class ResourceLib
{

    /// <summary>
    /// Returns false without creating anything when managerObj is already set; if AddComponent
    /// returns null it also returns false, but managerObj still holds the new object.
    /// </summary>
    public static bool CreateManager<T>(
        ref GameObject managerObj,
        string name) where T : Component
    {
        if (managerObj != null)
        {
            return false;
        }

        managerObj = new GameObject(name);

        if (managerObj != null)
        {
            Component newManager = managerObj.AddComponent<T>();

            if (newManager == null)
            {
                return false;
            }
        }

        return true;
    }

    public static void SafeDestroy(ref GameObject gameObj)
    {
        if (gameObj != null)
        {
            Object.Destroy(gameObj);
        }
    }

    public static void SafeDispose<T>(
        ref T obj) where T : System.IDisposable
    {
        if (obj != null)
        {
            obj.Dispose();
        }

    }
}
