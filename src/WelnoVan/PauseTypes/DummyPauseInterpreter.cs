/*
 * A do-nothing interpreter: always valid, never asks to be paused, and ignores Pause, Unpause and
 * messages.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	internal struct DummyPauseInterpreter : IPauseProtocolInterpreter{
		#region IPauseProtocolInterpreter implementation
		public bool IsValid() {
			return true;
		}

		public string GetName() {
			return "Dummy";
			}
		
		public void Pause() {
		}
		
		public void Unpause() {
		}
		
		public bool ShouldPause() {
			return false;
		}
		
		public void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options) {
		}

		#endregion
		public override bool Equals (object obj)
		{
			// Every dummy equals every other one, since there is no state to compare.
			return obj != null && (typeof(DummyPauseInterpreter) == obj.GetType ());
		}
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}
}
