/*
 * Serializable pairing of a message name with an object to send along with it.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	[System.Serializable]
	public class MessageAttributes {
		public string messageCall;
		public UnityEngine.Object objectData;
	}
}
