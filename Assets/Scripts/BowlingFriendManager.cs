/*
 * Holds three capped lists of BowlingFriend entries (friends, world players and arcade players)
 * and a cache of profile images keyed by URL, all static and so shared by every instance. Each Add
 * method creates an entry only while its list is below its max, then starts a coroutine that
 * downloads the image once per distinct URL. Index getters return null outside the range, and
 * GetImageForUrl returns null for unknown or pending URLs. LogoutUser and quit empty the lists and
 * destroy the cached textures.
 */
using UnityEngine;
using System.Collections;

public class BowlingFriendManager : MonoBehaviour
{
	
	public static BowlingFriendManager instance;

    static ArrayList allFriends = new ArrayList();
    static ArrayList worldPlayers = new ArrayList();
    static ArrayList arcadeFriends = new ArrayList();
    /// <summary>
    /// Maps an image URL to its Texture2D, where a null value means the download is still pending.
    /// </summary>
    static Hashtable friendImageList = new Hashtable();

    public int maxFriends = 10;
    public int maxWorld = 10;
    public int maxArcade = 10;
    
	void Awake(){
		
		if(!instance){
			instance = this;
		}
	}

    void OnApplicationQuit()
    {
        RefreshFriends();
        RefreshWorld();
        RefreshArcade();

        foreach (DictionaryEntry entry in friendImageList)
        {
            Texture2D friendImage = (Texture2D)entry.Value;

            // Null placeholders from pending downloads are skipped.
            if (friendImage)
            {
                Destroy(friendImage);
            }
        }
    }
    
    public void LogoutUser()
    {
        allFriends.Clear();
        worldPlayers.Clear();
        arcadeFriends.Clear();

        foreach (DictionaryEntry entry in friendImageList)
        {
            Texture2D friendImage = (Texture2D)entry.Value;

            if (friendImage)
            {
                Destroy(friendImage);
            }
        }

        friendImageList.Clear();
    }

    private void CleanUpFriend(BowlingFriend friend)
    {
        friend.friendName = null;
        friend.friendImageUrl = null;
		// Assigning null only clears the parameter, so each entry stays in its list until the
		// caller clears it.
		friend = null;
    }

    public void RefreshFriends()
    {
        for (int i = 0; i < allFriends.Count; i++)
        {
            BowlingFriend friend = (BowlingFriend)allFriends[i];
            CleanUpFriend(friend);
        }

        allFriends.Clear();
    }

    public void RefreshWorld()
    {
        for (int i = 0; i < worldPlayers.Count; i++)
        {
            BowlingFriend worldPlayer = (BowlingFriend)worldPlayers[i];
            CleanUpFriend(worldPlayer);

        }

        worldPlayers.Clear();
    }

    public void RefreshArcade()
    {

        for (int i = 0; i < arcadeFriends.Count; i++)
        {
            BowlingFriend friend = (BowlingFriend)arcadeFriends[i];
            CleanUpFriend(friend);
        }

        arcadeFriends.Clear();
    }

    public void AddFriend(string friendName, string friendUID, string friendImageUrl, int friendScore, int friendScoreCount)
    {

        // Entries past the cap are dropped without notice, e.g. the 11th friend with the default
        // maxFriends of 10.
        if (FriendCount() < maxFriends)
        {
            BowlingFriend friend = new BowlingFriend();
            friend.friendName = friendName;
            friend.friendUID = friendUID;
            friend.friendImageUrl = friendImageUrl;
            friend.friendScore = friendScore;
            friend.friendScoreCount = friendScoreCount;

            allFriends.Add(friend);

            StartCoroutine(DownloadPicture(friend));
        }
    }

    public void AddWorldPlayer(string worldName, string worldUID, string worldImageUrl, int worldScore, int friendScoreCount)
    {

        if (WorldCount() < maxWorld)
        {
            BowlingFriend friend = new BowlingFriend();
            friend.friendName = worldName;
            friend.friendUID = worldUID;
            friend.friendImageUrl = worldImageUrl;
            friend.friendScore = worldScore;
            friend.friendScoreCount = friendScoreCount;

            worldPlayers.Add(friend);

            StartCoroutine(DownloadPicture(friend));
        }

    }

    public void AddArcadePlayer(string aName, string aUID, string aImageUrl, int aScore, int friendScoreCount)
    {
        if (ArcadeCount() < maxArcade)
        {
            BowlingFriend friend = new BowlingFriend();
            friend.friendName = aName;
            friend.friendUID = aUID;
            friend.friendImageUrl = aImageUrl;
            friend.friendScore = aScore;
            friend.friendScoreCount = friendScoreCount;

            arcadeFriends.Add(friend);

            StartCoroutine(DownloadPicture(friend));
        }

    }

    public BowlingFriend GetFriendAtIndex(int i)
    {
        if (i >= 0 && i < allFriends.Count)
        {
            return (BowlingFriend)allFriends[i];
        }

        return null;
    }

    public BowlingFriend GetWorldAtIndex(int i)
    {
        if (i >= 0 && i < worldPlayers.Count)
        {
            return (BowlingFriend)worldPlayers[i];
        }

        return null;
    }

    public BowlingFriend GetArcadeAtIndex(int i)
    {
        if (i >= 0 && i < arcadeFriends.Count)
        {
            return (BowlingFriend)arcadeFriends[i];
        }
        return null;
    }

    public int FriendCount()
    {
        return allFriends.Count;
    }

    public int WorldCount()
    {
        return worldPlayers.Count;
    }

    public int ArcadeCount()
    {
        return arcadeFriends.Count;
    }

    IEnumerator DownloadPicture(BowlingFriend friend)
    {
        // Empty URLs are skipped, and the key check means entries sharing a picture download it
        // only once.
        if (friend.friendImageUrl != string.Empty && !friendImageList.ContainsKey(friend.friendImageUrl))
        {
            // Reserving the key with null before the yield stops a second coroutine for the same
            // URL from starting another download while this one waits.
            friendImageList.Add(friend.friendImageUrl, null);
            WWW wwwImage = new WWW(friend.friendImageUrl);
            yield return wwwImage;

            // Replaces the null placeholder once the request has finished.
            friendImageList[friend.friendImageUrl] = wwwImage.texture;
        }
    }

    public Texture2D GetImageForUrl(string imageURL)
    {
        if (friendImageList.ContainsKey(imageURL))
        {
            return (Texture2D)friendImageList[imageURL];
        }
        else
        {
            return null;
        }
    }
}
