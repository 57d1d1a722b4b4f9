/*
 * Registers the shared GUI, sound and background assets, and then Alley's prefabs, with Host. It
 * also supplies the builders that Alley and GameScene use to add objects, named textures,
 * renderers, box colliders and audio sources. Each builder adds one thing and returns it, so
 * callers can keep wiring its fields. Register must run before any scene code calls Resources.Load
 * for these names.
 */
using UnityEngine;

// The prefabs and art that the editor held, registered so that Resources.Load finds them by name.
// The art is blank, at the sizes that the GUI's coordinates need.
public class Prefabs
{
    public static void Register()
    {
        Host.RegisterAsset(ImageImport());
        Host.RegisterAsset(Sound("Sound Click", "click", 0.2f));
        Host.RegisterAsset(Sound("Sound Win", "win", 1.0f));
        Host.RegisterAsset(Sound("Sound Lose", "lose", 1.0f));
        Host.RegisterAsset(Sound("Sound New Round", "new round", 0.5f));
        Host.RegisterAsset(Art("Background Paper", 512, 512));
        Host.RegisterAsset(Art("Background Chalkboard", 512, 512));
        Alley.Register();
    }

    /// <summary>
    /// Parenting comes before the position, so position is in world space whatever the parent's
    /// transform; a null parent leaves the object at the root.
    /// </summary>
    public static GameObject Make(string name, Transform parent, Vector3 position)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.position = position;
        return obj;
    }

    public static Texture2D Art(string name, int width, int height)
    {
        Texture2D texture = new Texture2D(width, height);
        texture.name = name;
        return texture;
    }

    public static Renderer Show(GameObject obj)
    {
        Renderer shown = obj.AddComponent<Renderer>();
        // Show gives each renderer its own new material named after the object, so renderers share
        // one only when a caller replaces it, as GameScene's messages do.
        shown.sharedMaterial = new Material();
        shown.sharedMaterial.name = obj.name;
        return shown;
    }

    public static Collider Box(GameObject obj, Vector3 size, bool isTrigger)
    {
        Collider box = obj.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    public static AudioSource Audio(GameObject obj, string clip, float length)
    {
        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = new AudioClip();
        source.clip.name = clip;
        source.clip.length = length;
        return source;
    }

    /// <summary>
    /// A parentless sound object whose AudioSource holds a clip of the given name and length, plus
    /// SoundFXPrefab. Register files it under name, and GameScene fetches it by that name for the
    /// menu, the in-game GUI and the message manager.
    /// </summary>
    static GameObject Sound(string name, string clip, float length)
    {
        GameObject sound = new GameObject(name);
        Audio(sound, clip, length);
        sound.AddComponent<SoundFXPrefab>();
        return sound;
    }

    // The phone's GUI sizes (320x480).
    static GameObject ImageImport()
    {
        GameObject obj = new GameObject("ImageImport IPhone");
        ImageImporter images = obj.AddComponent<ImageImporter>();
        // The note image spans the full 320-point width, and the 280-wide title leaves 20 points
        // on each side.
        images.titleImage = Art("title", 280, 100);
        images.noteImage = Art("note", 320, 40);
        images.mainButtonWidth = 200;
        images.mainButtonHeight = 50;
        images.subButtonWidth = 200;
        images.subButtonHeight = 50;
        images.friendTabStyle.onNormal.background = Art("tab", 107, 26);
        images.facebookBoxWidth = 300;
        images.orangeRectHeight = 120;
        images.whiteBoxHeight = 60;
        images.whiteBoxWidth = 58;
        images.toggleEmptyBlack = Art("toggle empty black", 40, 40);
        images.toggleEmptyWhite = Art("toggle empty white", 40, 40);
        images.toggleCheckedBlack = Art("toggle checked black", 40, 40);
        images.toggleCheckedWhite = Art("toggle checked white", 40, 40);
        images.toggleStyle.normal.background = images.toggleEmptyBlack;
        images.toggleStyle.onNormal.background = images.toggleCheckedBlack;
        images.pauseBlack = Art("pause black", 40, 40);
        images.pauseWhite = Art("pause white", 40, 40);
        images.backBlack = Art("back black", 40, 40);
        images.backWhite = Art("back white", 40, 40);
        images.optionsBlack = Art("options black", 40, 40);
        images.optionsWhite = Art("options white", 40, 40);
        images.messageOrthoSize = 5;
        images.openfStyle.normal.background = Art("openfeint", 40, 40);
        images.gameCenterButton.normal.background = Art("game center", 40, 40);
        return obj;
    }
}
