/*
 * Wraps one Unity Behaviour so the pause system can stop and restart it by switching its enabled
 * flag. A missing component leaves a null behaviour and name, so IsValid then returns false.
 * ShouldPause lets only currently enabled behaviours be paused.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
internal struct BehaviourPauseInterpreter : IPauseProtocolInterpreter {
	#region Private Variables
	/// <summary>
	///This is our behaviour 
	/// </summary>
	private Behaviour myBehaviour;
	private string myName;
	#endregion
	#region Constructors and Destructors
	public BehaviourPauseInterpreter(Behaviour a_behaviour) {
		if (a_behaviour)
		{	
			this.myBehaviour = a_behaviour;
			// The name joins the object name and the runtime type name, so two scripts on one
			// object get different names.
			this.myName = myBehaviour.name + " " + myBehaviour.GetType().ToString();
		}
		else
		{
			this.myBehaviour = null;
			this.myName = null;
		}
	}
	#endregion
	#region IPauseProtocolInterpreter implementation
	
	public string GetName() {
		
		return this.myName;
	}

	public bool IsValid()
	{
		if(myBehaviour == null)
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
		if(this.myBehaviour == null)
			return false;
		// A behaviour that is already disabled returns false, so RefreshPauseList leaves it out of
		// the list to pause.
		return this.myBehaviour.enabled;
	}
	
	public void Unpause() {
		this.myBehaviour.enabled = true;
	}
	
	public void Pause() {
		this.myBehaviour.enabled = false;
	}
	
	/// <summary>
	/// Equality follows the wrapped component, so List.Remove in PausingListing matches entries by
	/// component.
	/// </summary>
	public override bool Equals(object obj) {
		if(typeof(BehaviourPauseInterpreter) == obj.GetType() )
		{
			BehaviourPauseInterpreter other = (BehaviourPauseInterpreter)obj;
			return other.myBehaviour == this.myBehaviour;
		}
		return false;
		
	}
	
	
	public override int GetHashCode() {
		return this.myBehaviour.GetHashCode ();
	}

	#endregion
	
	#region IPauseProtocolInterpreter implementation
	/// <summary>
	/// Unlike the other interpreters, this one forwards pause messages to the behaviour's
	/// GameObject.
	/// </summary>
	public void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options) {
		this.myBehaviour.SendMessage(message, parameter, options);
	}
	#endregion
}
}
