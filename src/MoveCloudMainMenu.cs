using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a UI cloud left at speed units per second and puts it back at its start once it reaches
/// x = -400.
/// </summary>
public class MoveCloudMainMenu : MonoBehaviour {
	RectTransform cloud;
	Vector3 startPosition;
	[SerializeField] float speed;
	// Use this for initialization
	void Start () {
		cloud=GetComponent<RectTransform>();
		startPosition=cloud.position;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos=cloud.position;
		pos.x-=Time.deltaTime*speed;
		cloud.position=pos;
		// The x bound is in world position, so the wrap point depends on the canvas scale and
		// layout.
		if(pos.x<=-400f)
		{
			OnBecameInvisible();
		}
	}

	void OnBecameInvisible()
	{
		cloud.position=startPosition;
	}
}
