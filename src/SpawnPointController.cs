/*
 * Spins the object it is attached to and spawns an agent from it on key press. It also keeps a
 * static reference to itself.
 */
using UnityEngine;

public class SpawnPointController : MonoBehaviour
{
	private static SpawnPointController spawnPointController;

	protected void Awake()
	{
		spawnPointController = this;
	}

	protected void OnDestroy()
	{
		if (spawnPointController != null)
		{
            spawnPointController = null;
		}
	}

	protected void OnDisable()
	{
	}

	protected void OnEnable()
	{
	}

	protected void Start()
	{
	}

	protected void Update()
	{
		// Turns 60 degrees per second around z. Space spawns an agent at the current position and
		// angle.
		transform.Rotate(Vector3.forward, Time.deltaTime * 60);
		if (Input.GetKeyDown(KeyCode.Space))
		{
			AgentController.Spawn(transform.position, transform.eulerAngles);
		}
	}
}
