/*
 * Stops one TrailRenderer's trail from fading during a pause by setting its lifetime to infinity,
 * and restores the saved lifetime on Unpause. A missing component gives a null renderer and an
 * empty name, so IsValid then returns false.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
public struct TrailRendererPauseInterpreter : IPauseProtocolInterpreter{
	#region Private Variables
	/// <summary>
	///This is our Trail Renderer 
	/// </summary>
	private TrailRenderer myTrailRenderer;
	/// <summary>
	/// Lifetime saved by Pause. It is zero until then, so an Unpause without an earlier Pause on
	/// the same instance sets the trail time to 0.
	/// </summary>
	private float myOrginalTime;
	private string myName;
	#endregion
	#region Constructors and Destructors
	public TrailRendererPauseInterpreter(TrailRenderer a_trail_renderer) {
		if (a_trail_renderer)
		{	
			this.myTrailRenderer = a_trail_renderer;
			this.myOrginalTime = 0;
			this.myName = a_trail_renderer.name + " " + typeof(TrailRenderer).ToString();
		}
		else
		{
			this.myTrailRenderer = null;
			this.myOrginalTime = 0;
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
		if(myTrailRenderer == null)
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
		// Trails are always paused when listed.
		return true;
	}
	
	public void Pause() {
		this.myOrginalTime = this.myTrailRenderer.time;
		// With an infinite time, points already in the trail never expire. A second Pause before
		// Unpause would save infinity, and the trail would keep it after resuming.
		this.myTrailRenderer.time = float.PositiveInfinity;
	}
	
	public void Unpause() {
		this.myTrailRenderer.time = this.myOrginalTime;
	}
	
	/// <summary>
	/// Equality follows the wrapped renderer, so List.Remove matches entries by component.
	/// </summary>
	public override bool Equals(object obj) {
		if(typeof(TrailRendererPauseInterpreter) == obj.GetType() )
		{
			TrailRendererPauseInterpreter other = (TrailRendererPauseInterpreter)obj;
			return other.myTrailRenderer == this.myTrailRenderer;
		}
		return false;
		
	}
	
	
	public override int GetHashCode() {
		return this.myTrailRenderer.GetHashCode ();
	}
	
	#endregion
	#region IPauseProtocolInterpreter implementation
	public void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options) {
	}
	#endregion
}
}
