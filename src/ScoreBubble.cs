/*
 * Animates a score popup: after the given delay it rises one unit over two seconds while fading to
 * transparent in 1.9 seconds, so it is already invisible when the move tween's completion callback
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBubble : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	internal void LeaveBalloon(float delay)
	{
		iTween.MoveBy(gameObject,iTween.Hash("y",1f,"delay",delay,"time",2f,"easetype","linear","oncomplete","OnCompletedOfTween","oncompletetarget",gameObject));

		iTween.FadeTo(gameObject,iTween.Hash("a",0,"delay",delay,"time",1.9f,"easetype","linear"));
	}

	public void OnCompletedOfTween()
	{
		Destroy(gameObject);
	}
}
