/*
 * Static helpers that build a Countly event with count 1 from a key, an optional sum and an
 * optional segmentation, then post it through the shared Countly instance. Each call posts one
 * event.
 */
using UnityEngine;
using System.Collections.Generic;
public class CountlyController {

	public static void recordEvent(string eventName){
		CountlyEvent ce = new CountlyEvent();
		ce.Key = eventName;
		ce.Count = 1;
        Countly.Instance.PostEvent(ce);
	}
	/// <summary>
	/// Overloads without a sum or segmentation leave those fields unset.
	/// </summary>
	public static void recordEvent(string eventName, double sum){
		CountlyEvent ce = new CountlyEvent();
		ce.Key = eventName;
		ce.Count = 1;
		ce.Sum = sum;
        Countly.Instance.PostEvent(ce);
	}
	public static void recordEvent(string eventName, Dictionary<string, string> seg){
		CountlyEvent ce = new CountlyEvent();
		ce.Key = eventName;
		ce.Count = 1;
		ce.Segmentation = seg;
        Countly.Instance.PostEvent(ce);
	}
	public static void recordEvent(string eventName, Dictionary<string, string> seg, double sum){
		CountlyEvent ce = new CountlyEvent();
		ce.Key = eventName;
		ce.Count = 1;
		ce.Segmentation = seg;
		ce.Sum = sum;
        Countly.Instance.PostEvent(ce);
	}
}
