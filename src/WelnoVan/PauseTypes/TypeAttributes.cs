/*
 * Serializable pairing of a script object with how far pausing spreads from it.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	[System.Serializable]
	public class TypeAttributes  {
		public Object script;
		public PausingAffects affects;
		public enum PausingAffects {
			JustThisBehaviour,
			TheGameObject,
			GameObjectAndChildren,
			RootAndChildren
		}
	}
}
