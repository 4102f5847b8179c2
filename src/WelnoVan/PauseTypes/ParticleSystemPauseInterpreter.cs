/*
 * Pauses and resumes one ParticleSystem with its own Pause and Play, so live particles stay where
 * they are while paused. A missing component gives a null system and an empty name, so IsValid
 * then returns false.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	public struct ParticleSystemPauseInterpreter : IPauseProtocolInterpreter{
		#region Private Variables
		/// <summary>
		///This is our particle system 
		/// </summary>
		private ParticleSystem myParticleSystem;
		private string myName;
		#endregion
		#region Constructors and Destructors
		public ParticleSystemPauseInterpreter(ParticleSystem component) {
			if (component)
			{	
				this.myParticleSystem = component;
				this.myName = component.name + " " + myParticleSystem.GetType().ToString();
			}
			else
			{
				this.myParticleSystem = null;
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
			if(myParticleSystem == null)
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
			// Only a playing system is paused; one already stopped or paused is left out.
			// RefreshPauseList calls IsValid first, because this line has no null check.
			return this.myParticleSystem.isPlaying;
		}
		
		public void Pause() {
			// Pause freezes the simulation in place, and Play in Unpause continues it from there.
			this.myParticleSystem.Pause ();
		}
		
		public void Unpause() {
			this.myParticleSystem.Play ();
		}
		
		/// <summary>
		/// Equality follows the wrapped system, so List.Remove matches entries by component.
		/// </summary>
		public override bool Equals(object obj) {
			if(typeof(ParticleSystemPauseInterpreter) == obj.GetType() )
			{
				ParticleSystemPauseInterpreter other = (ParticleSystemPauseInterpreter)obj;
				return other.myParticleSystem == this.myParticleSystem;
			}
			return false;
			
		}
		
		
		public override int GetHashCode() {
			return this.myParticleSystem.GetHashCode ();
		}
		
		#endregion
		#region IPauseProtocolInterpreter implementation
		/// <summary>
		/// No message is forwarded to the particle system.
		/// </summary>
		public void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options) {
		}
		#endregion
	}
}
