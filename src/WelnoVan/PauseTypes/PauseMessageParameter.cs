/*
 * Immutable value passed with pause messages. It carries the PauseController that sent them and an
 * optional Unity object, and BehaviourPauseInterpreter passes it to SendMessage.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes {
	public struct PauseMessageParameter 
	{
		private PauseController pause_controller;
		private UnityEngine.Object object_data;
		public PauseMessageParameter(PauseController pause, UnityEngine.Object the_object_data )
		{
			this.pause_controller = pause;
			this.object_data = the_object_data;
		}
		public PauseController PauseController
		{
			get{return this.pause_controller;}
		}
		public Object ObjectData
		{
			get{return this.object_data;}
		}
	}
}
