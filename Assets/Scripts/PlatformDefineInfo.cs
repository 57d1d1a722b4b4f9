/*
 * Holds the game version string as a compile-time constant.
 */
using UnityEngine;

public class PlatformDefineInfo {

    public const string GAME_VERSION = "1.6";

}
