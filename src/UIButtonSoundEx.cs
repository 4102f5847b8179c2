/*
 * Plays the button sound when the chosen trigger fires on a UI element, provided sound is on and
 * the component is enabled.
 */
using UnityEngine;

public class UIButtonSoundEx : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public Trigger trigger = Trigger.OnClick;

	/// <summary>
	/// Hover and press events each cover two triggers, told apart by the bool argument.
	/// </summary>
	void OnHover (bool isOver)
	{
		if (GlobalVar.Instance.soundActivated && enabled)
		{
			if (isOver && trigger == Trigger.OnMouseOver ||
				!isOver && trigger == Trigger.OnMouseOut)
			{
				AudioManager.Instance.playSound(GlobalEnums.enumSound.button);
			}
		}
	}

	void OnPress (bool isPressed)
	{
		if (GlobalVar.Instance.soundActivated && enabled)
		{
			if (isPressed && trigger == Trigger.OnPress ||
				!isPressed && trigger == Trigger.OnRelease)
			{
				AudioManager.Instance.playSound(GlobalEnums.enumSound.button);
			}
		}
	}

	void OnClick ()
	{
		if (GlobalVar.Instance.soundActivated && enabled && trigger == Trigger.OnClick)
		{
			AudioManager.Instance.playSound(GlobalEnums.enumSound.button);
		}
	}
}
