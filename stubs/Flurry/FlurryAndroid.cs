// Stand-in for the Flurry analytics plugin: prints each call instead of sending it.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid {
	static void Print(string line) {
		Console.WriteLine("[flurry] " + line);
	}

	public static void setUserID(string userId) {
		Print("user " + userId);
	}

	public static void onStartSession(string apiKey, bool option1, bool option2) {
		Print("session start " + apiKey);
	}

	public static void onEndSession() {
		Print("session end");
	}

	public static void logEvent(string eventName, bool isTimed) {
		Print("event " + eventName + (isTimed ? " (timed)" : ""));
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) {
		string args = parameters == null ? "" : string.Join("", parameters.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => " " + p.Key + "=" + p.Value));
		Print("event " + eventName + args + (isTimed ? " (timed)" : ""));
	}

	public static void endTimedEvent(string eventName) {
		Print("end event " + eventName);
	}

	public static void onPageView() {
		Print("page view");
	}

	public static void onError(string errorId, string message, string errorClass) {
		Print("error " + errorId + ": " + message + " (" + errorClass + ")");
	}
}
