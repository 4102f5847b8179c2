/*
 * Lets the pause system stop and restart a legacy ParticleEmitter by switching its enabled flag.
 * The shape is the same as the other interpreters. A missing component leaves a null emitter and
 * an empty name, so IsValid then returns false.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	public struct ParticleEmitterPauseInterpreter : IPauseProtocolInterpreter{
		#region Private Variables
		/// <summary>
		///This is our particle emitter 
		/// </summary>
		private ParticleEmitter myParticleEmitter;
		private string myName;
		#endregion
		#region Constructors and Destructors
		public ParticleEmitterPauseInterpreter(ParticleEmitter component) {
			if (component)
			{	
				this.myParticleEmitter = component;
				// The name uses the declared type ParticleEmitter, not the runtime type.
				this.myName = component.name + " " + typeof(ParticleEmitter).ToString();
			}
			else
			{
				this.myParticleEmitter = null;
				this.myName = string.Empty;
			}
		}
		#endregion
		#region IPauseProtocolInterpreter implementation
		
		public string GetName() {
			
			return this.myName;
		}
		
		public bool IsValid()
		{
			if(myParticleEmitter == null)
				return false;
			return true;
		}
		/// <summary>
		/// Determines whether this instance whether it SHOULD be paused
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance should be paused; otherwise, <c>false</c>.
		/// </returns>
		public bool ShouldPause() {
			// There is no null check here, so callers must check IsValid first, as
			// RefreshPauseList does. Only emitters enabled at that moment are paused.
			return myParticleEmitter.enabled;
		}
		
		public void Pause() {
			this.myParticleEmitter.enabled = false;
		}
		
		public void Unpause() {
			this.myParticleEmitter.enabled = true;
		}
		
		/// <summary>
		/// Equality and the hash follow the wrapped emitter, so List.Remove matches entries by
		/// component.
		/// </summary>
		public override bool Equals(object obj) {

				if(typeof(ParticleEmitterPauseInterpreter) == obj.GetType() )
				{
					ParticleEmitterPauseInterpreter other = (ParticleEmitterPauseInterpreter)obj;
					return other.myParticleEmitter == this.myParticleEmitter;
				}
				return false;
			
		}
		
		
		public override int GetHashCode() {
			return this.myParticleEmitter.GetHashCode ();
		}
		
		#endregion
		#region IPauseProtocolInterpreter implementation
		/// <summary>
		/// Messages are not forwarded to emitters; the call does nothing.
		/// </summary>
		public void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options) {
		}
		#endregion
	}
}
