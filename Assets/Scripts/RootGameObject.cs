/*
 * Provides the singleton root that receives game-wide BroadcastMessage calls.
 */
using UnityEngine;

public class RootGameObject : MonoBehaviour
{
    public static RootGameObject instance;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
}
