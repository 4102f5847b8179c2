/*
 * Serializable pairing of a GameObject with how far pausing spreads from it.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	[System.Serializable]
	public class GameObjectAttributes  {
		public GameObject gameObject;
		public PausingAffects affects;
		public enum PausingAffects {
			TheGameObject,
			GameObjectAndChildren,
			RootAndChildren
		}
	}	
}
