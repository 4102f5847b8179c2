/*
 * Groups interpreters into one set to pause and one set to keep running, and works out which of
 * them to pause now. RefreshPauseList fills currentlyPauseList from the pause set, minus
 * exclusions. Pause and Unpause then hand the whole listing to its PauseController.
 * SetSelectedList points SelectedList at one of the two sets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelnoVan.PauseTypes {
	public struct PausingListing
	{
		/// <summary>
		/// Entries to pause. Anything also found in nonPauseInterpreterList is dropped from
		/// currentlyPauseList.
		/// </summary>
		public List<IPauseProtocolInterpreter> pauseInterpreterList; 
		
		public List<IPauseProtocolInterpreter> nonPauseInterpreterList;
		
		public List<IPauseProtocolInterpreter> currentlyPauseList;
		
		public List<IPauseProtocolInterpreter> currentInterpreterList;
		
		private PauseController myPauseController;
		
		/// <summary>
		/// Use this constructor, because default(PausingListing) leaves every list null.
		/// </summary>
		public PausingListing(PauseController pause_controller)
		{
			pauseInterpreterList = new List<IPauseProtocolInterpreter>();
			nonPauseInterpreterList = new List<IPauseProtocolInterpreter>();
			currentlyPauseList = new List<IPauseProtocolInterpreter>();
			currentInterpreterList = null;
			myPauseController = pause_controller;
		}
		
		public List<IPauseProtocolInterpreter> SelectedList
		{
			get{return currentInterpreterList;}
		}
		
		/// <summary>
		/// Only the pause set is checked, and one destroyed component makes the whole listing
		/// invalid.
		/// </summary>
		public bool IsValid()
		{
			foreach(IPauseProtocolInterpreter item in this.pauseInterpreterList)
			{
				if(!item.IsValid())
				{
					return false;
				}
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Any inclusion other than Pause or DontPause leaves the selection null, and the caller
		/// gets null back.
		/// </summary>
		public List<IPauseProtocolInterpreter> SetSelectedList (PauseInclusion inclusion)
		{
			this.currentInterpreterList = null;
			if(inclusion == PauseInclusion.Pause)
			{
				this.currentInterpreterList = this.pauseInterpreterList;
			} 
			else if (inclusion == PauseInclusion.DontPause)
			{
				this.currentInterpreterList = this.nonPauseInterpreterList;
			}
			return currentInterpreterList;
		}		
		
		public void RefreshPauseList()
		{
			this.currentlyPauseList.Clear();
			foreach(var item in pauseInterpreterList)
			{
				// IsValid runs first, so ShouldPause never reads a destroyed component.
				if(item.IsValid() && item.ShouldPause())
				{
					currentlyPauseList.Add(item);
				}			
			}
			// Exclusions win. Remove matches through each interpreter's Equals, that is by wrapped
			// component, and removes only the first match. So a component added twice to the pause
			// set stays in the list once.
			foreach(var item in nonPauseInterpreterList)
			{
				currentlyPauseList.Remove(item);
			}			
		}
		
		public void Pause()
		{
			myPauseController.PauseIndividualListing(this);
		}
		public void Unpause()
		{
			myPauseController.UnpauseIndividualListing(this);
		}
	}
}
