using UnityEngine;

/// <summary>
/// Base of the managers Main creates that report when they are ready.
/// </summary>
public abstract class Manager : MonoBehaviour
{
    public abstract void Initialize();

    public abstract bool HasInitialized();
}
