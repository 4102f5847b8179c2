/*
 * Pauses and resumes components across the scene according to filters set in the inspector. When
 * activatePause turns on, LateUpdate starts ActivatePauseProtocol, which runs
 * GetFilteredPauseProtocols over every GameObject it finds, pauses each resulting PausingListing
 * and stores them; turning the flag off unpauses the stored listings. Each component is wrapped in
 * an IPauseProtocolInterpreter that GetPauseIntepretor picks from a map of creators by type, while
 * a set of blocked types forces a do-nothing interpreter. PauseIndividualListing and
 * UnpauseIndividualListing send notification messages to the interpreters and pause or unpause
 * them.
 */
namespace WelnoVan 
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using PauseTypes;
	using UnityEngine;
	using Object = UnityEngine.Object;
	using Type = System.Type;

    public class PauseController : MonoBehaviour
    {
    	#region Public Fields
    	
        public string pauseName;
        
        /// <summary>
        /// LateUpdate compares this with the internal pause state, so setting it starts or ends a
        /// pause at the end of the frame; the Activate and Deactivate methods keep it in step.
        /// </summary>
        public bool activatePause = false;
        
        #region Pausing Attributes
        
        /// <summary>
        /// Each set bit runs one filter in GetFilteredPauseProtocols; the AdvanceOptions bit also
        /// enables the three configurable message lists.
        /// </summary>
        public ActiveFilterMask activeFilterMask;
        
        public PauseInclusion layerPausing;
        public LayerMask      selectedLayers = 0;
        
        public PauseInclusion behaviourPausing;
        public List<TypeAttributes> selectedTypes;

        public PauseInclusion tagPausing;
        public List<string>   gameObjectTags;
        public PauseInclusion gameObjectPausing;
        public List<GameObjectAttributes> gameObjectAttributes;

        public PauseInclusion customFilterPausing;
        /// <summary>
        /// Null entries are skipped during filtering.
        /// </summary>
        public List<PauseCustomFilter> customFilters;
           
        /// <summary>
        /// A set bit keeps that component type out of the blocker set, and a clear bit adds the
        /// type there on the next filtering pass. Reset sets only AudioListener and Camera.
        /// </summary>
        public DoNotBlockSpecialComponents dontBlockComponentsMask;
        #endregion
        
        public LevelDestroySettings levelDestroySettings;
		
        /// <summary>
        /// Default payload for every message; a MessageAttributes entry with its own objectData
        /// overrides it for that message.
        /// </summary>
        public Object generalData;
        
        #region Pause Activated Messaging Systems
        
      
        /// <summary>
        /// With AdvanceOptions on, these go to interpreters about to be paused, before
        /// PauseControllerWillPause; the next list goes to those left running, and the deactivated
        /// list goes out on resume.
        /// </summary>
        public List<MessageAttributes> pauseActivatedWillPauseMessageCalls;
        public List<MessageAttributes> pauseActivatedWillNotPauseMessageCalls;
        public List<MessageAttributes> pauseDeactivatedMessageCalls;
        #endregion
        
        /// <summary>
        /// Filled by ActivatePauseProtocol with one listing per GameObject found and walked by
        /// DeactivatePauseProtocol.
        /// </summary>
        public List<PausingListing> myCurrentPauseListing;
        
        #region Create Pause Interoreter Functions
        
        /// <summary>
        /// Keyed by exact component type; a type with no entry falls back to the Behaviour creator
        /// only if it derives from Behaviour.
        /// </summary>
        private Dictionary<Type, InterpreterCreationFunction> myPauseCreation;
        /// <summary>
        /// Used as a set: each blocked type maps to itself, and GetPauseIntepretor checks it before
        /// the creators.
        /// </summary>
        private Dictionary<Type, Type> myPauseTypeBlocker;
        #endregion
    	#endregion
        
        public PauseController() { }
       
        /// <summary>
        /// Unity calls this when the component is added or reset in the editor, and ResetMe calls
        /// it too; it resets only the message lists and the do-not-block mask, not the filters.
        /// </summary>
        private void Reset()
        {
        	pauseActivatedWillPauseMessageCalls = new List<MessageAttributes>();
        	pauseActivatedWillNotPauseMessageCalls = new List<MessageAttributes>();
        	pauseDeactivatedMessageCalls = new List<MessageAttributes>();
        	
        	dontBlockComponentsMask = DoNotBlockSpecialComponents.AudioListener | DoNotBlockSpecialComponents.Camera;
        }
		
        /// <summary>
        /// Starts over with fresh maps, which drops custom creators and blockers, then registers
        /// the five built-in creators again and reruns Reset.
        /// </summary>
        public void ResetMe()
        {
            myPauseCreation = new Dictionary<Type, InterpreterCreationFunction>();
            myPauseTypeBlocker = new Dictionary<Type, Type>();
            myCurrentPauseListing = new List<PausingListing>();

            InsertPauseInterpreterSuccessful(typeof(Behaviour), new InterpreterCreationFunction(CreateStandardBehaviour), true);
            InsertPauseInterpreterSuccessful(typeof(Rigidbody), new InterpreterCreationFunction(CreateStandardRigidbody), true);
            InsertPauseInterpreterSuccessful(typeof(TrailRenderer), new InterpreterCreationFunction(CreateStandardTrailRenderer), true);
            InsertPauseInterpreterSuccessful(typeof(ParticleSystem), new InterpreterCreationFunction(CreateStandardParticleSystem), true);
            InsertPauseInterpreterSuccessful(typeof(ParticleEmitter), new InterpreterCreationFunction(CreateStandardParticleEmitter), true);

            if (levelDestroySettings == LevelDestroySettings.DontDestroyOnLoad) {
                DontDestroyOnLoad(gameObject);
            }
            
            Reset();
        }
        /// <summary>
        /// Builds the maps and the listing list before anything can query them; the Behaviour
        /// creator registered here is what GetPauseIntepretor falls back on.
        /// </summary>
        protected void Awake()
        {
            myPauseCreation = new Dictionary<Type, InterpreterCreationFunction>();
            myPauseTypeBlocker = new Dictionary<Type, Type>();
            myCurrentPauseListing = new List<PausingListing>();
            
            InsertPauseInterpreterSuccessful(typeof(Behaviour), new InterpreterCreationFunction(CreateStandardBehaviour));
            InsertPauseInterpreterSuccessful(typeof(Rigidbody), new InterpreterCreationFunction(CreateStandardRigidbody));
            InsertPauseInterpreterSuccessful(typeof(TrailRenderer), new InterpreterCreationFunction(CreateStandardTrailRenderer));
            InsertPauseInterpreterSuccessful(typeof(ParticleSystem), new InterpreterCreationFunction(CreateStandardParticleSystem));
            InsertPauseInterpreterSuccessful(typeof(ParticleEmitter), new InterpreterCreationFunction(CreateStandardParticleEmitter));

            if (levelDestroySettings == LevelDestroySettings.DontDestroyOnLoad) {
                DontDestroyOnLoad(gameObject);
            }
        }
		/// <summary>
		/// Return an interface that is used to manipulate the component for the pausing protocol
		/// </summary>
		/// <returns>if the component cannot be paused, a empty interface IPauseProtocolInterpreter is returned</returns>
		/// <param name="component">Component.</param>
        public IPauseProtocolInterpreter GetPauseIntepretor(Component component)
        {
            // This is Unity's null check, so a destroyed component also gets a dummy.
            if (!component) {
                return new DummyPauseInterpreter();
            }
			
            Type type = component.GetType();
			
            IPauseProtocolInterpreter result;
            // A blocker wins over a registered creator, so with the RigidBody bit clear a
            // Rigidbody gets a dummy even though a creator exists. Matching is by exact type, so a
            // subclass of a blocked type is not blocked. A custom script missing from the map
            // falls to the Behaviour creator, while a Transform, which is no Behaviour, gets a
            // dummy.
            if (myPauseTypeBlocker.ContainsKey(type)){
                result = new DummyPauseInterpreter();
            } else if (myPauseCreation.ContainsKey(type)){
                result = myPauseCreation[type](component);
            } else if(component is Behaviour){
                result = myPauseCreation[typeof(Behaviour)](component);
            } else {
                result = new DummyPauseInterpreter();
            }
            return result;
        }
		
		/// <summary>
		/// takes a list/collection of components and returns a list of Pause interpreters;
		/// </summary>
		/// <param name="components">IEnumerable of components</param>
		/// <returns>returns a list that should have the same size as the IEnumerable</returns>
        public List<IPauseProtocolInterpreter> GetPauseIntepretors(IEnumerable<Component> components)
        {
            List<IPauseProtocolInterpreter> result = new List<IPauseProtocolInterpreter>();
            // One interpreter per component, dummies included, so the count and order follow the
            // input.
            foreach (Component component in components) {
                result.Add(GetPauseIntepretor(component));
            }
            return result;
        }
		
		/// <summary>
		/// Gets a list of Component interpreters the GameObject 
		/// </summary>
		/// <returns>size will match the number of components the game object owns</returns>
		/// <param name="game_object">game_object</param>
        public List<IPauseProtocolInterpreter> GetPauseIntepretors(GameObject game_object)
        {
            Component[] components = game_object.GetComponents<Component>();
            return GetPauseIntepretors(components);
        }
        #region Filtered Pausing System
        
		/// <summary>
		/// GetFilteredPauseProtocols takes a gameobject and returns a listing of all filtered componenets based
        /// on their properties
		/// </summary>
		/// <returns> returns a listing if it is eligible for pausing or not </returns>
		/// <param name="game_object">Game_object.</param>
        public PausingListing GetFilteredPauseProtocols(GameObject game_object)
        {
            // Blockers are only ever added here and stay in the shared set across calls, so
            // setting a bit later does not unblock a type unless RemoveTypePauseBlockerSuccessful
            // is called; repeated inserts of one type are ignored.
            DoNotBlockSpecialComponents dont_block_mask = this.dontBlockComponentsMask;
            
            if ((dont_block_mask & DoNotBlockSpecialComponents.Camera) == 0) {
                InsertTypePauseBlockerSuccessful(typeof(Camera));
            }
            if ((dont_block_mask & DoNotBlockSpecialComponents.Light) == 0){
                InsertTypePauseBlockerSuccessful(typeof(Light));
            }
            if ((dont_block_mask & DoNotBlockSpecialComponents.LensFlare) == 0){
                InsertTypePauseBlockerSuccessful(typeof(LensFlare));
            }
            if ((dont_block_mask & DoNotBlockSpecialComponents.AudioListener)== 0){
                InsertTypePauseBlockerSuccessful(typeof(AudioListener));
            }
            if ((dont_block_mask & DoNotBlockSpecialComponents.PauseController) == 0){
                InsertTypePauseBlockerSuccessful(typeof(PauseController));
            }
            if ((dont_block_mask & DoNotBlockSpecialComponents.RigidBody) == 0){
                InsertTypePauseBlockerSuccessful(typeof(Rigidbody));
            }
            // One bit covers both particle types.
            if ((dont_block_mask & DoNotBlockSpecialComponents.ParticleSystems) == 0){
                InsertTypePauseBlockerSuccessful(typeof(ParticleSystem));
                InsertTypePauseBlockerSuccessful(typeof(ParticleEmitter));
            }
            
            // Each enabled filter below first calls SetSelectedList with its own PauseInclusion
            // and then appends its matches to SelectedList; nothing here removes duplicates, so an
            // object matched by several filters can contribute the same components more than once.
            PausingListing result = new PausingListing(this);
            FlagTest test; 
            test.mask_value = (int) activeFilterMask;
            if (test.Has((int)ActiveFilterMask.LayerFilter)) {
                result.SetSelectedList(layerPausing);
                // An object on layer 8 gives 1 << 8 = 256, so it is included only if
                // selectedLayers has that bit set.
                if (HasBitFlags(selectedLayers, 1 << game_object.layer)) {
                    result.SelectedList.AddRange(GetPauseIntepretors(game_object));
                }
            }

            if (test.Has((int)ActiveFilterMask.TagsFilter)){
                result.SetSelectedList(tagPausing);
                // The tag must equal one of the listed strings exactly.
                if (gameObjectTags.Contains(game_object.tag)){
                    result.SelectedList.AddRange(GetPauseIntepretors(game_object));
                }
            }
            if (test.Has((int)ActiveFilterMask.GameObjectsFilter)){
                result.SetSelectedList(gameObjectPausing);
                // Every entry that names this object is applied, so two entries for it add its
                // interpreters twice.
                foreach(GameObjectAttributes go_attribute in gameObjectAttributes) {
                    if (go_attribute.gameObject == game_object) {
                        if (go_attribute.affects == GameObjectAttributes.PausingAffects.TheGameObject){
                            result.SelectedList.AddRange(GetPauseIntepretors(game_object));
                        } else if (go_attribute.affects == GameObjectAttributes.PausingAffects.GameObjectAndChildren) {
                            // GetAllChildren puts the object itself first, followed by its
                            // descendants.
                            var children = GetAllChildren(game_object);
                            foreach (var child_game_obj in children) {
                                result.SelectedList.AddRange(GetPauseIntepretors(child_game_obj));
                            }
                        } else if (go_attribute.affects == GameObjectAttributes.PausingAffects.RootAndChildren) {
                            // The whole hierarchy from the topmost parent is added, including
                            // objects above this one.
                            List<GameObject> hierarchy = GetAllChildren(game_object.transform.root.gameObject);
                            foreach (GameObject hierarchy_object in hierarchy) {
                                result.SelectedList.AddRange(GetPauseIntepretors(hierarchy_object));
                            }
                        }
                    }
                }
            }
            if  (test.Has((int)ActiveFilterMask.BehaviourFilter)) {
                result.SetSelectedList(behaviourPausing);
                foreach (TypeAttributes behaviourAttribute in selectedTypes) {
                    
                    if  (!behaviourAttribute.script) continue;

                    // The script asset's name is used as the component type name; a null script or
                    // a missing component skips the entry.
                    Component component = game_object.GetComponent(behaviourAttribute.script.name);
                    if (!component) continue;
                        
                    // JustThisBehaviour adds only the matched component; the other choices widen
                    // to the object, its subtree or its whole root hierarchy, as in the GameObject
                    // filter.
                    if (behaviourAttribute.affects == TypeAttributes.PausingAffects.JustThisBehaviour) {
                        result.SelectedList.Add(this.GetPauseIntepretor(component));
                    } else if (behaviourAttribute.affects == TypeAttributes.PausingAffects.TheGameObject) {
                        result.SelectedList.AddRange(GetPauseIntepretors(game_object));
                    } else if (behaviourAttribute.affects == TypeAttributes.PausingAffects.GameObjectAndChildren) {
                        var children = GetAllChildren(game_object);
                        foreach (var child_game_obj in children) {
                            result.SelectedList.AddRange(GetPauseIntepretors(child_game_obj));
                        }
                    } else if (behaviourAttribute.affects == TypeAttributes.PausingAffects.RootAndChildren) {
                        List<GameObject> hierarchy = GetAllChildren(game_object.transform.root.gameObject);
                        foreach (GameObject hierarchy_object in hierarchy) {
                            result.SelectedList.AddRange(GetPauseIntepretors(hierarchy_object));
                        }
                    }
                }
            }
            if (test.Has((int)ActiveFilterMask.CustomFilter)) {
                result.SetSelectedList(customFilterPausing);
                foreach(PauseCustomFilter custom_filter in customFilters) {
                    // The object test runs once per filter, and then every component of the object
                    // is offered to FilterBehaviour; the base filter accepts all of them.
                    if (custom_filter && custom_filter.ShouldFilterThisObject(game_object, this, generalData))
                    {
                        Component[] components = game_object.GetComponents<Component>();
                        foreach (Component component in components) {
                            if(custom_filter.FilterBehaviour(component, this, generalData))
                            {
                                result.SelectedList.Add(GetPauseIntepretor(component));
                            }
                        }
                    }
                }
            }
			
            return result;
        }
        
        /// <summary>
        /// Holds a mask so that several flags can be tested against it in turn.
        /// </summary>
        private struct FlagTest
        {
            public int mask_value;
            public bool Has(int flags) {
                // True when any bit of flags is set in the mask.
                return (mask_value & flags) > 0;
            }
        }
        #endregion
        #region Pausing / Unpausing Messaging_Calls
		/// <summary>
		/// Given a pausing_listing perform the pausing messaging calls / or pause the listing
		/// </summary>
		/// <param name="pausing_listing">Pausing_listing.</param>
        public void PauseIndividualListing(PausingListing pausing_listing)
        {
            // Refreshed first so the two lists read below match the listing's current state.
            pausing_listing.RefreshPauseList();
            
            FlagTest flags;
            flags.mask_value = (int) this.activeFilterMask;
            bool send_message_calls = flags.Has((int)ActiveFilterMask.AdvanceOptions);
            
            PauseMessageParameter parameter = new PauseMessageParameter(this, generalData);
              
            // Interpreters left running only get messages: the configured ones when AdvanceOptions
            // is on, then PauseControllerWillNotPause.
            foreach (IPauseProtocolInterpreter interpretor in pausing_listing.nonPauseInterpreterList)
            {
                if (send_message_calls)
                {	
                    foreach (MessageAttributes message_call in this.pauseActivatedWillNotPauseMessageCalls)
                    {
                        // When set, objectData replaces generalData for this one message.
                        Object data_to_send = generalData;
                        if (message_call.objectData) {
                            data_to_send = message_call.objectData;
                        }
                        PauseMessageParameter new_parameter = new PauseMessageParameter(this, data_to_send);
                        interpretor.SendMessage(message_call.messageCall, new_parameter, SendMessageOptions.DontRequireReceiver);
                    }
                }
                // DontRequireReceiver lets objects without a handler pass without an error.
                interpretor.SendMessage("PauseControllerWillNotPause", parameter, SendMessageOptions.DontRequireReceiver);
            }
            
            foreach(IPauseProtocolInterpreter interpretor in pausing_listing.currentlyPauseList)
            {
                if (send_message_calls)
                {
                    foreach (MessageAttributes message_call in this.pauseActivatedWillPauseMessageCalls)
                    {
                        Object data_to_send = this.generalData;
                        if (message_call.objectData) {
                            data_to_send = message_call.objectData;
                        }
                        PauseMessageParameter new_parameter = new PauseMessageParameter(this, data_to_send);
                        interpretor.SendMessage(message_call.messageCall, new_parameter, SendMessageOptions.DontRequireReceiver);
                    }
                }
                // Messages go out before Pause, so receivers see the object still running; Pause
                // runs only for an interpreter that is valid and agrees to pause.
                interpretor.SendMessage("PauseControllerWillPause", parameter, SendMessageOptions.DontRequireReceiver);
                
                if (interpretor.IsValid() && interpretor.ShouldPause()) {
                    interpretor.Pause();
                }
            }
        }
        
        /// <summary>
        /// Walks only the paused list, without refreshing it, so it acts on the interpreters as of
        /// the last refresh. The order is PauseControllerResuming, then the configured deactivated
        /// messages, then Unpause; an interpreter that is invalid at the start gets none of these.
        /// </summary>
        public void UnpauseIndividualListing(PausingListing pausing_listing)
        {
            foreach (IPauseProtocolInterpreter interpretor in pausing_listing.currentlyPauseList)
            {
                if (interpretor.IsValid()) {
                    interpretor.SendMessage("PauseControllerResuming", new PauseMessageParameter(this, this.generalData), SendMessageOptions.DontRequireReceiver);
                    
                    if ((this.activeFilterMask & ActiveFilterMask.AdvanceOptions) != 0)
                    {
                        foreach (MessageAttributes message_call in this.pauseDeactivatedMessageCalls)
                        {
                            Object data_to_send = generalData;
                            if (message_call.objectData) {
                                data_to_send = message_call.objectData;
                            }
                            interpretor.SendMessage(message_call.messageCall, new PauseMessageParameter(this, data_to_send), SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    // Checked again after the messages, so a handler that leaves the interpreter
                    // invalid keeps Unpause from running.
                    if (interpretor.IsValid()) {
                        interpretor.Unpause();
                    }
                }
            }
        }
        #endregion

        private bool HasBitFlags(int mask_value, int target_flags)
        {
            // True when the two masks share any bit.
            return !((mask_value & target_flags) == 0);
        }
        
        #region Interpreter Creation Functions
        /// <summary>
        /// Each creator casts to its own type, so it must be registered only under that type or a
        /// subtype; the exact-type lookup and the Behaviour check in GetPauseIntepretor keep to
        /// that.
        /// </summary>
        static IPauseProtocolInterpreter CreateStandardBehaviour(Component component) {
            return new BehaviourPauseInterpreter((Behaviour)component);
        }
        
        static IPauseProtocolInterpreter CreateStandardRigidbody(Component component) {
            return new RigidBodyPauseInterpreter((Rigidbody)component);
        }
        
        static IPauseProtocolInterpreter CreateStandardTrailRenderer(Component component) {
            return new TrailRendererPauseInterpreter((TrailRenderer)component);
        }
        
        static IPauseProtocolInterpreter CreateStandardParticleSystem(Component component) {
            return new ParticleSystemPauseInterpreter((ParticleSystem)component);
        }
        
        static IPauseProtocolInterpreter CreateStandardParticleEmitter(Component component) {
            return new ParticleEmitterPauseInterpreter((ParticleEmitter)component);
        }
        #endregion
        #region Accessing pauseProtocol components
        /// <summary>
        /// With allow_replacing false, an existing creator is kept and false is returned; with
        /// true, the new creator always takes the slot.
        /// </summary>
        public bool InsertPauseInterpreterSuccessful(Type type, PauseTypes.InterpreterCreationFunction create_funct, bool allow_replacing)
        {
            if (allow_replacing) {
                this.myPauseCreation[type] = create_funct;
            } else {
                if (this.myPauseCreation.ContainsKey(type)) 
                {
                    return false;
                }
                this.myPauseCreation[type] = create_funct;
            }
            return true;
        }
        public bool InsertPauseInterpreterSuccessful(Type type, PauseTypes.InterpreterCreationFunction create_funct)
        {
            return this.InsertPauseInterpreterSuccessful(type, create_funct, false);
        }

        /// <summary>
        /// Returns false, leaving the set unchanged, when the type was already blocked.
        /// </summary>
        public bool InsertTypePauseBlockerSuccessful(Type type)
        {
            if (!this.myPauseTypeBlocker.ContainsKey(type)) {
                myPauseTypeBlocker[type] = type;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the type was not blocked.
        /// </summary>
        public bool RemoveTypePauseBlockerSuccessful(Type type)
        {
            if (this.myPauseTypeBlocker.ContainsKey(type)) {
                myPauseTypeBlocker.Remove(type);
                return true;
            }
            return false;
        }
        #endregion

		/// <summary>
		/// Called when changing scenes when DestroyObjectOnNextScene or DestroyComponentOnNextScene is true
		/// </summary>
        protected void OnLevelWasLoaded()
        {
            // DestroyObject removes the whole GameObject in one case and only this component in
            // the other; any other setting keeps both.
            if (this.levelDestroySettings == LevelDestroySettings.DestroyObjectOnNextScene)
            {
                DestroyObject(gameObject);
            } else if (this.levelDestroySettings == LevelDestroySettings.DestroyComponentOnNextScene) {
                DestroyObject(this);
            }
        }

		/// <summary>
		/// returns a list of all children starting with the root object
		/// </summary>
		/// <returns>The all children.</returns>
		/// <param name="game_object">Game_object.</param>
        protected List<GameObject> GetAllChildren(GameObject game_object)
        {
            List<GameObject> list = new List<GameObject>();
            if (game_object) {
                Traverse(ref list, game_object);
            }
            return list;
        }

		/// <summary>
        /// traverse the hieararchy 
		/// </summary>
		/// <param name="list">list receiving the visited game objects</param>
		/// <param name="game_obj">current root game object</param>
        protected void Traverse(ref List<GameObject> list, GameObject game_obj)
        {
            // Visits depth first, parent before children: for A with children B, which holds C,
            // and D, the list is A, B, C, D.
            list.Add(game_obj);
            foreach(Transform transform in game_obj.transform){
                Traverse(ref list, transform.gameObject);
            }
        }

        protected void LateUpdate()
        {
            // Comparing the flag with the internal state makes each change trigger a single call,
            // and both methods also set the flag, so the next frame does not undo them.
            if (activatePause && !myPauseState) {
                ActivatePauseProtocol ();
            }

            if (myPauseState && !activatePause) {
                DeactivatePauseProtocol ();
            }
        }

		#region ActivatePauseProtocol / DeactivatePauseProtocol
		private bool myPauseState = false;

		public void ActivatePauseProtocol ()
		{
			// Calling this while already paused first unpauses the stored listings.
			if (myPauseState) DeactivatePauseProtocol ();
			myPauseState = true;
			
			if (!this.activatePause) {
				this.activatePause = true;
			}
			
			// Old listings are dropped; a pause still active was released above, so calling this
			// twice in a row leaves no pause unreleased.
			this.myCurrentPauseListing.Clear ();
			// Unity returns only active loaded GameObjects here, so inactive objects get no
			// listing and are left alone.
			GameObject[] game_objects = (GameObject[]) Object.FindObjectsOfType (typeof(GameObject));
			foreach (GameObject game_object in game_objects) {
				// Every object found gets a listing, even one that no filter matched.
				PausingListing listing = this.GetFilteredPauseProtocols (game_object);
				listing.Pause ();
				this.myCurrentPauseListing.Add (listing);
			}
		}
		
		public void DeactivatePauseProtocol ()
		{
			myPauseState = false;
			
			if (activatePause) {
				activatePause = false;
			}
			// The listings stay stored after unpausing; the next ActivatePauseProtocol clears
			// them.
			foreach(PausingListing pausing in this.myCurrentPauseListing) {
				pausing.Unpause();
			}
		}
		#endregion
    }
}
