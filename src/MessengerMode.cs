/*
 * Declares a two-member enum whose names distinguish requiring a listener or not.
 */
using UnityEngine;

public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}
