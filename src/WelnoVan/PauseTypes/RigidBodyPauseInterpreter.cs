/*
 * Freezes one Rigidbody in place and later restores its motion. Pause saves velocity, angular
 * velocity, constraints and the kinematic flag, then freezes all constraints and makes the body
 * kinematic. Unpause puts them back and wakes the body. The saved values live in this struct, so
 * Pause and Unpause must run on the same stored instance, such as the same boxed entry in a list.
 * Otherwise the restore uses the defaults set by the constructor.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	internal struct RigidBodyPauseInterpreter : IPauseProtocolInterpreter {
		#region Private Variables
		/// <summary>
		///This is our Rigid Body 
		/// </summary>
		private Rigidbody myRigidbody;
		/// <summary>
		/// Motion saved by Pause and restored by Unpause; it is zero until the first Pause.
		/// </summary>
		private Vector3 myVelocity;
		private Vector3 myAngleVelocity;
		private string myName;
		private bool originalKinematic;
		private RigidbodyConstraints orginalConstraints;
		#endregion
		#region Constructors and Destructors
		public RigidBodyPauseInterpreter(Rigidbody a_rigidbody) {
			if (a_rigidbody)
			{	
				this.myRigidbody = a_rigidbody;
				this.myVelocity = Vector3.zero;
				this.myAngleVelocity = Vector3.zero;
				this.myName = a_rigidbody.name + " " + typeof(Rigidbody).ToString();
				this.orginalConstraints = RigidbodyConstraints.None;
				this.originalKinematic = false;
			}
			else
			{
				this.myRigidbody = null;
				this.myVelocity = Vector3.zero;
				this.myAngleVelocity = Vector3.zero;
				this.myName = string.Empty;
				this.orginalConstraints = RigidbodyConstraints.None;
				this.originalKinematic = false;
			}
		}
		#endregion
		#region IPauseProtocolInterpreter implementation
		
		public string GetName() {
			
			return this.myName;
		}
		
		public bool IsValid()
		{
			if(myRigidbody == null)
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
			// A rigidbody is always paused when listed, whatever its current state.
			return true;
		}
		
		public void Pause() {
			// Each value is saved just before it is overwritten, so the fields hold the state from
			// before the pause.
			this.myVelocity = this.myRigidbody.velocity;
			this.myAngleVelocity = this.myRigidbody.angularVelocity;
			this.orginalConstraints = myRigidbody.constraints;
			this.myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
			// A second Pause without Unpause would save FreezeAll and isKinematic true as the
			// originals, so the body would stay frozen after Unpause.
			this.originalKinematic = this.myRigidbody.isKinematic;
			this.myRigidbody.isKinematic = true;
		}
		
		public void Unpause() {
			// The kinematic flag comes back first, because velocities are only written to a body
			// that is simulated again. A body that was kinematic before pausing gets no velocity
			// back.
			this.myRigidbody.isKinematic = originalKinematic;
			if(!this.myRigidbody.isKinematic)
			{
				this.myRigidbody.velocity = this.myVelocity;
				this.myRigidbody.angularVelocity = this.myAngleVelocity;
			}
			this.myRigidbody.constraints = this.orginalConstraints;
			// WakeUp makes physics simulate the body again at once instead of leaving it asleep.
			this.myRigidbody.WakeUp();
		}
		
		public override bool Equals(object obj) {
			if(typeof(RigidBodyPauseInterpreter) == obj.GetType() )
			{
				RigidBodyPauseInterpreter other = (RigidBodyPauseInterpreter)obj;
				return other.myRigidbody == this.myRigidbody;
			}
			return false;
			
		}
		
		
		public override int GetHashCode() {
			return this.myRigidbody.GetHashCode ();
		}
		
		#endregion
		#region IPauseProtocolInterpreter implementation
		public void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options) {
		}
		#endregion
	}
}
