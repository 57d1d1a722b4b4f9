/*
 * Holds the ten pins that Pin.Start registers by pinID, plus a parallel pinDisplay array of
 * indicators. The score managers use it to re-rack, to wait for pin physics to settle, to freeze
 * the pins and to count fallen pins. Counting also hides the indicator of each fallen pin.
 */
using UnityEngine;

public class PinManager : MonoBehaviour
{
    public static PinManager instance;

    public GameObject pinPrefab;
    public GameObject[] pinDisplay;

    Pin[] pinArray;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        pinArray = new Pin[10];
    }

    public void AddPin(Pin p, int pinID)
    {
        pinArray[pinID] = p;
    }

    public void ResetGame(bool newFrame)
    {
        for (int i = 0; i < pinArray.Length; i++)
        {
            // Each pin is reactivated before ResetPin, so hidden pins are judged again by their
            // pose and fallen ones hidden again unless a new frame re-racks them.
            pinArray[i].gameObject.SetActiveRecursively(true);
            pinArray[i].ResetPin(newFrame);
            if (newFrame)
            {
                pinDisplay[i].active = true;
            }
        }
    }

    public bool ArePinsSleeping()
    {
        int sleepingCount = 0;

        for (int i = 0; i < pinArray.Length; i++)
        {
            if (!pinArray[i].gameObject.active)
            {
                sleepingCount++;
            }
            else if (pinArray[i].rigidbody.IsSleeping())
            {
                sleepingCount++;
            }
        }

        if (sleepingCount == pinArray.Length)
        {
            return true;
        }

        return false;
    }

    public void PutPinsToSleep()
    {
        for (int i = 0; i < pinArray.Length; i++)
        {
            if (pinArray[i].gameObject.active)
            {
                pinArray[i].rigidbody.Sleep();
            }
        }
    }

    public int GetDownCount()
    {
        int downCount = 0;
        for (int i = 0; i < pinArray.Length; i++)
        {
            // Hidden pins count as down, so the result is cumulative within a rack: 7 pins on the
            // first ball and 2 more on the second returns 9.
            if (!pinArray[i].IsStanding())
            {
                downCount++;
                pinDisplay[i].active = false;
            }
        }

        return downCount;
    }
}
