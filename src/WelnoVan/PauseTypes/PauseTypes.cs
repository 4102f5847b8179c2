/*
 * Declares the pause system's filter and component bitmasks and the interpreter contract that
 * pauses, unpauses and messages a component. It also declares the factory delegate that builds an
 * interpreter from a Component, plus the scene-load and inclusion settings.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes{
	public enum ActiveFilterMask{
		/// <summary>
		/// Each filter is a distinct bit, so several filters can be active in one mask.
		/// </summary>
		LayerFilter = 1,
		TagsFilter = 2,
		GameObjectsFilter = 4,
		BehaviourFilter = 8,
		CustomFilter = 16,
		AdvanceOptions = 32
	}

	public enum DoNotBlockSpecialComponents{
		/// <summary>
		/// These are also distinct bits, so any set of component kinds fits in one value.
		/// </summary>
		Camera = 1,
		Light = 2,
		LensFlare = 4,
		AudioListener = 8,
		Projector = 16,
		PauseController = 32,
		RigidBody = 64,
		ParticleSystems = 128
	}

	public interface IPauseProtocolInterpreter{
		bool ShouldPause();
		void Pause();
		void Unpause();
		void SendMessage(string message, PauseMessageParameter parameter, SendMessageOptions options);
		bool IsValid();
		string GetName();
		bool Equals(object obj);
		int GetHashCode();
	}

	public delegate IPauseProtocolInterpreter InterpreterCreationFunction(Component component);

	public enum LevelDestroySettings{
		NoBehaviour,
		DontDestroyOnLoad,
		DestroyObjectOnNextScene,
		DestroyComponentOnNextScene
	}

	public enum PauseInclusion{
		Pause,
		DontPause
	}
}
