/*
 * Keeps one shared instance through a static field that the constructor fills, and offers
 * Flurry-named methods that each wrap a try block and log their own name from the catch.
 */
using UnityEngine;

public class SBManager : MonoBehaviour {
	private static SBManager _instance = null;

	public static SBManager instance {
		get {
			if (_instance == null) {
				// The result is not kept here; the constructor below stores itself in _instance,
				// so the getter returns it.
				new SBManager();
			}
			return _instance;
		}
	}

	public SBManager() {
		// A later construction logs an error and leaves the first instance in place.
		if (_instance != null) {
			Debug.LogError("Cannot have two instances of SBManager singleton.");
			return;
		}
		_instance = this;
	}

	public void sb_flurryStart (string apiKey) {
		try {
		} catch (System.Exception) {
			Debug.Log("sb_flurryStart called");
		}
	}

	public void sb_flurryLogEvent(string event_string) {
		try {
		} catch (System.Exception) {
			Debug.Log("SB_flurryLogEvent called");
		}
	}

	public void sb_flurryLogError (string errName_string, string errMessage_string) {
		try {
		} catch (System.Exception) {
			Debug.Log("sb_flurryLogError called");
		}
	}

	public void sb_flurryRegisterExceptionHandler () {
		try {
		} catch (System.Exception) {
			Debug.Log("sb_flurryRegisterExceptionHandler called");
		}
	}

	public void sb_flurryTestCrash () {
		try {
		} catch (System.Exception) {
			Debug.Log("sb_flurryTestCrash called");
		}
	}
}
