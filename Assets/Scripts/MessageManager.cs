/*
 * Shows animated result banners such as strike, spare and gutter ball, with one GameObject per
 * message, and plays a win or lose sound at the camera. PlayMessage is a coroutine that the score
 * managers wait on: it slides a banner from messageTop down to messageBottom, holds it for 0.7 s,
 * slides it back up and hides it. currentMessage holds the banner in progress, or -1 for none, so
 * OnEnable can show it again after a re-enable.
 */
using UnityEngine;
using System.Collections;

public class MessageManager : MonoBehaviour
{
    public static MessageManager instance;

    /// <summary>
    /// These values index the messages array, so the inspector order must match: messages[0] is the
    /// strike banner, messages[7] the bagger banner, and so on.
    /// </summary>
    public static int
        IMAGE_DOUBLE = 1,
        IMAGE_STRIKE = 0,
        IMAGE_TURKEY = 2,
        IMAGE_PERFECT = 3,
        IMAGE_SIX_PACK = 4,
        IMAGE_SPARE = 5,
        IMAGE_GUTTERBALL = 6,
        IMAGE_BAGGER = 7,
        IMAGE_BLANK = 8;

    public GameObject[] messages;
    public Transform messageTop;
    public Transform messageBottom;

    public GameObject sndWinPrefab;
    public GameObject sndLosePrefab;

    public BaggerNumber bagger;

    int currentMessage;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    void Start()
    {
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i].active = false;
        }

        currentMessage = -1;
    }

    void OnEnable()
    {
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i].active = false;
        }

        if (currentMessage >= 0)
        {
            messages[currentMessage].active = true;
        }
    }

    public void SetMessageMaterial(Material mat)
    {
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i].renderer.material = mat;
        }
    }

    public void ResetMessagePositions()
    {
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i].transform.position = messageTop.position;
        }
    }

    public IEnumerator PlayMessage(int message, int baggerNumber)
    {
        currentMessage = message;
        // Play Sound
        if (message == IMAGE_GUTTERBALL)
        {
            Instantiate(sndLosePrefab, Camera.main.transform.position, Camera.main.transform.rotation);
        }
        else
        {
            Instantiate(sndWinPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
        }

        if (message == IMAGE_BAGGER)
        {
            bagger.baggerNumber = baggerNumber;
        }

        messages[message].active = true;
        float curTime = 0.0f;
        while (curTime <= 1.0f)
        {
            // Lerp from the current position covers a fraction curTime of the remaining gap each
            // frame, and curTime grows by 0.3 per second, so the slide starts slow and speeds up;
            // it ends within 0.01 units (squared distance below 0.0001) or once curTime passes 1.
            messages[message].transform.position = Vector3.Lerp(messages[message].transform.position, messageBottom.position, curTime);
            yield return 0;
            float dist = (messageBottom.position - messages[message].transform.position).sqrMagnitude;
            if (dist < 0.0001f)
            {
                break;
            }
            curTime += Time.deltaTime * 0.3f;
        }
        // Snaps exactly to the bottom, since the loop can stop just short of it.
        messages[message].transform.position = messageBottom.position;
        yield return new WaitForSeconds(0.7f);
        curTime = 1.0f;
        while (curTime >= 0f)
        {
            // As curTime falls from 1, Lerp(top, current, curTime) moves the banner a fraction 1 -
            // curTime of the way back toward messageTop each frame.
            messages[message].transform.position = Vector3.Lerp(messageTop.position, messages[message].transform.position, curTime);
            yield return 0;
            float dist = (messageTop.position - messages[message].transform.position).sqrMagnitude;
            if (dist < 0.0001f)
            {
                break;
            }
            curTime -= Time.deltaTime * 0.3f;
        }
        messages[message].active = false;
        // The banner is hidden wherever the loop stopped near the top; ResetMessagePositions puts
        // every banner exactly at messageTop.
        currentMessage = -1;
    }
}
