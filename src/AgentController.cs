/*
 * Pools agent objects. Each instance adds itself to a shared static list in Awake and switches
 * itself off in Start. Spawn reuses the first inactive one by setting its position and rotation
 * and then activating it. Active agents move along their up axis every frame and switch off when
 * no camera renders them, which returns them to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgentController : MonoBehaviour
{
    static List<AgentController> agentControllers;

    /// <summary>
    /// Scans the list in registration order and returns null when every pooled agent is already
    /// active.
    /// </summary>
    public static AgentController Spawn(Vector3 location, Vector3 heading)
    {
        foreach (AgentController a in agentControllers)
        {
            if (!a.gameObject.activeSelf)
            {
                a.transform.position = location;
                a.transform.eulerAngles = heading;
                a.gameObject.SetActive(true);
                return a;
            }
        }

        // Nothing available to spawn
        return null;
    }

    protected void Awake ()
    {
        if (agentControllers == null)
        {
            agentControllers = new List<AgentController>();
        }
        agentControllers.Add(this);
    }

    protected void OnDestroy ()
    {
        agentControllers.Remove(this);
        if (agentControllers.Count == 0)
        {
            agentControllers = null;
        }
    }

    protected void OnDisable ()
    {

    }

    protected void OnEnable ()
    {

    }

    protected void Start ()
    {
        gameObject.SetActive(false);
    }

    protected void Update ()
    {
        // Moves 4 units per second, independent of frame rate.
        transform.position += transform.up * (Time.deltaTime * 4f);
    }

    protected void OnBecameInvisible ()
    {
        gameObject.SetActive(false);
    }
}
